create table Department (Id int primary key, Name nvarchar(50));
create table UseDepart (Id int primary key, Name nvarchar(50), DepartId int);
insert into Department values (1, '行政部');
insert into Department values (2, '财务部');
insert into UseDepart values (1, '张三', 1);
insert into UseDepart values (2, '李四', 1);
insert into UseDepart values (3, '王五', 2);
