/*
 * Fills two drop-down lists on a page's first load: one with every Department row, and one with
 * the UseDepart rows whose DepartId is 1. A second page takes a department id from the InDepartId
 * request parameter and writes the matching UseDepart rows as HTML option elements. Both pages
 * read data through GetList, which builds a select statement from a table name and an optional
 * filter and returns a new DataSet.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Text;

namespace 无刷新级联
{
    public class _Default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DropDownList ddlDepartment;
        protected DropDownList ddlUseDepart;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps postbacks from rebinding the lists and
            // resetting what the user selected.
            if (!Page.IsPostBack)
            {
                //部门下拉绑定
                DepartmentBind();
                //使用的部门下拉绑定
                UseDepartBind();    
            }

            
        }

        

        /// <summary>
        /// 部门下拉绑定
        /// </summary>
        private void DepartmentBind()
        {
            // Each list shows the Name column and submits the Id column as the item value.
            ddlDepartment.DataSource = new MyClass().GetList("Department", "").Tables[0].DefaultView;
            ddlDepartment.DataTextField = "Name";
            ddlDepartment.DataValueField = "Id";
            ddlDepartment.DataBind();
        }

        /// <summary>
        /// 使用的部门下拉绑定
        /// </summary>
        private void UseDepartBind()
        {
            // The filter is fixed, so this list starts with department 1's rows whatever the first
            // list shows.
            ddlUseDepart.DataSource = new MyClass().GetList("UseDepart", "DepartId=1").Tables[0].DefaultView;
            ddlUseDepart.DataTextField = "Name";
            ddlUseDepart.DataValueField = "Id";
            ddlUseDepart.DataBind();
        }
    }




    public class MyClass
    {
        public DataSet GetList(string table, string where)
        {
            string connstr = ConfigurationManager.ConnectionStrings["conn"].ConnectionString;
            // Each call opens its own connection, and the using block closes it even when the
            // query throws.
            using (SqlConnection conn = new SqlConnection(connstr))
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select * from ").Append(table);
                // A null or empty filter returns every row. For example, GetList("UseDepart",
                // "DepartId=1") runs "select * from UseDepart where DepartId=1".
                if (!string.IsNullOrEmpty(where))
                {
                    strSql.Append(" where ").Append(where);
                }
                using (SqlCommand cmd = new SqlCommand(strSql.ToString(),conn))
                {
                    conn.Open();
                    DataSet ds=new DataSet();
                    SqlDataAdapter adpter= new SqlDataAdapter();
                    adpter.SelectCommand=cmd;
                    // The result lands in one table named "ds", which callers reach as Tables[0].
                    adpter.Fill(ds,"ds");
                    return ds;
                }

            }
        }
    }

    
    /// <summary>
    /// 加载部门使用人
    /// </summary>
    public class LoadUseDepart : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
       
            int inDepartId;
            // A missing or non-numeric id writes nothing from this branch.
            if (int.TryParse(Request.Params["InDepartId"], out inDepartId))
            {
                Response.Write(GetUseDepart(inDepartId));
                // Ending the response here stops normal page rendering, so the body holds only the
                // option markup.
                Response.End();
            }
        }

        /// <summary>
        /// 加载部门使用人
        /// </summary>
        /// <returns></returns>
        private string GetUseDepart(int id  )
        {
            StringBuilder strRes = new StringBuilder();
            DataSet ds = new MyClass().GetList("UseDepart", "DepartId=" + id);
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // For example, a row with Id 3 and Name Sales becomes <option
                    // value='3'>Sales</option>.
                    strRes.Append("<option value='" + ds.Tables[0].Rows[i]["Id"].ToString() + "'>" + ds.Tables[0].Rows[i]["Name"].ToString() + "</option>");
                }
            }

            return strRes.ToString();
        }

        
    }

}
