<%@ Page Language="C#" Inherits="无刷新级联._Default" %>
<html>
<head>
    <meta charset="utf-8" />
    <title>无刷新级联</title>
    <script type="text/javascript">
        function loadUseDepart(id) {
            var xhr = new XMLHttpRequest();
            xhr.open("GET", "LoadUseDepart.aspx?InDepartId=" + id);
            xhr.onload = function () { document.getElementById("ddlUseDepart").innerHTML = xhr.responseText; };
            xhr.send();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        部门：<asp:DropDownList ID="ddlDepartment" runat="server" onchange="loadUseDepart(this.value)" />
        使用的部门：<asp:DropDownList ID="ddlUseDepart" runat="server" />
    </form>
</body>
</html>
