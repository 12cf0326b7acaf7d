/*
 * Lists, adds and deletes the data entries under a shop category, for logged-in staff only. One
 * MySQL connection opens on each request, is shared by every method and closes at page unload. On
 * load the category dropdown is bound (first visit only), an `act=d` delete request is applied,
 * and the entry table for the selected category is rendered as HTML. The add button inserts a row
 * with the next free ID and re-renders the table.
 */
using System;
using System.Data;
using POSMySQL.POSControl;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using System.Text;
public class Preferences_ShopCategoryData : System.Web.UI.Page
{
    protected DropDownList ddlShopCat;
    protected TextBox txtShopCatName;
    protected Button btnAddShopCatName;
    protected HtmlGenericControl tbContent;
    protected HtmlForm form1;

    private CDBUtil dbUtil = new CDBUtil();
        /// <summary>
        /// Set by Page_Load and used by every query method, so those methods need Page_Load to have
        /// run first.
        /// </summary>
        private MySqlConnection conn = new MySqlConnection();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Requests without a StaffID in session go to the login page and touch no data.
        if (Session["StaffID"] != null)
        {
            try
            {
                conn = dbUtil.EstablishConnection();
            }
            catch
            {
            }
            // Binding only on first load lets postbacks keep the category the user picked.
            if (!IsPostBack)
            {
                Bind_ShopCategoryDDL();
            }

            // The delete runs before the table is built, so the removed entry is already gone from
            // this response.
            if(Request.Params.Get("act")!=null ){
                string s = Request.Params.Get("act");
                switch (s)
                {
                    case "d":
                        DeleteShopCategoryData();
                        break;
                }
            }
            // This runs on every request, so a button click builds the table twice: here first,
            // then again in the click handler after the insert.
            GenShopCategoryDataHtmlTable();

        }
        else
            Response.Redirect("../Login.aspx");

    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        conn.Close();
    }

    protected void DeleteShopCategoryData()
    {
        // The row is only flagged, not removed; GetShopCategoryData skips rows with Deleted=1.
        string sql = " UPDATE shopcategorydata SET Deleted=1 "
                   + "  WHERE ShopCategoryDataID=@CatId";
        MySqlCommand CMD = new MySqlCommand(sql, conn);
        CMD.Parameters.AddWithValue("@CatId", Request.Params.Get("CatId"));
        CMD.ExecuteNonQuery();
    }

    protected void btnAddShopCatName_Click(object sender, EventArgs e)
    {
        // A name of only spaces counts as empty, so nothing is inserted, but the table is still
        // refreshed.
        if (txtShopCatName.Text.Trim() != "")
        {
           // The new ID is one above the highest ID in the whole table, across all categories.
           int shopcatdataid = GetMaxCategoryDataID();
            // The values are positional: category, entry ID, name, then two columns fixed at '0'.
            string str = " INSERT INTO shopcategorydata VALUES ( \n " +
                   "@ShopCatID, " +
                   "@ShopCatDataID, @ShopCatName, '0', '0'  ) ";
            MySqlCommand CMD = new MySqlCommand(str, conn);
            CMD.Parameters.AddWithValue("@ShopCatID", ddlShopCat.SelectedValue);
            CMD.Parameters.AddWithValue("@ShopCatDataID", shopcatdataid);
            CMD.Parameters.AddWithValue("@ShopCatName", txtShopCatName.Text.Trim());
            CMD.ExecuteNonQuery();
        }
        GenShopCategoryDataHtmlTable();
    }

    protected void Bind_ShopCategoryDDL()
    {
        ddlShopCat.DataSource = GetShopCategory();
        ddlShopCat.DataValueField = "ShopCategoryID";
        ddlShopCat.DataTextField = "ShopCategoryDesp";
        ddlShopCat.DataBind();
        // This is set after DataBind, so the value from the `Cat` parameter is matched against the
        // loaded items.
        if (Request.Params.Get("Cat") != null)
            ddlShopCat.SelectedValue = Request.Params.Get("Cat"); 

    }

    protected void GenShopCategoryDataHtmlTable()
    {


        StringBuilder sb = new StringBuilder();
        DataTable dtb = GetShopCategoryData();

        sb.Append("<table style=\"width:99% !important;\" class=\"blue\">");
        sb.Append("<tr>");
        sb.Append("<th class=\"smallTdHeader\">#</th><th class=\"smallTdHeader\">Shop Category Data</th><th>&nbsp;</th>");
        sb.Append("</tr>");
        sb.Append("<tbody>");

        for (int i = 0; i < dtb.Rows.Count; i++)
        {
            sb.Append("<tr class=\"data\">");
            sb.Append("<td style=\"width:4%; text-align:right;\" class=\"smalltext\">" + (i + 1) + "</td>");
            sb.Append("<td class=\"smalltext\">" + HttpUtility.HtmlEncode(dtb.Rows[i]["ShopCategoryData"].ToString()) + "</td>");
            sb.Append("<td style=\"text-align:center; width:10%;\" class=\"smalltext\">");
            // The name is JavaScript-encoded for the confirm string and then attribute-encoded for
            // the onclick attribute, which holds that script.
            sb.Append("<a href=\"#\" onclick=\"if(confirm('Do you want to delete " + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dtb.Rows[i]["ShopCategoryData"].ToString())) + " ? ')) window.location='ShopCategoryData.aspx?act=d&CatId=" + dtb.Rows[i]["ShopCategoryDataID"] + "';\"><img src=\"../images/Backoffice/delete.png\" /></a>");
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        sb.Append("</tbody>");
        sb.Append("</table>");
        tbContent.InnerHtml = sb.ToString();

    }

    protected int GetMaxCategoryDataID()
    {
        int catid = 0;
        string str = "SELECT MAX(ShopCategoryDataID) AS MaxShopCategoryId FROM shopcategorydata";
        MySqlCommand CMD = new MySqlCommand(str, conn);
        using (MySqlDataReader dr1 = CMD.ExecuteReader())
        {
            // MAX gives NULL on an empty table, so catid stays 0 and the first ID is 1.
            if (dr1.Read() && dr1["MaxShopCategoryId"] != DBNull.Value)
            {
                catid = Convert.ToInt32(dr1["MaxShopCategoryId"]);
            }
        }
        return catid+1;
    }

    protected DataTable GetShopCategory()
    {
        string str = "SELECT * FROM shopcategoryinfo WHERE Deleted=0";
        DataTable dt = dbUtil.List(str, conn);
        return dt;
    }

    protected DataTable GetShopCategoryData()
    {
        string str = "SELECT * FROM shopcategorydata WHERE ShopCategoryID=@ShopCatID AND Deleted=0";
        MySqlCommand CMD = new MySqlCommand(str, conn);
        // The rows follow the dropdown selection, including one restored by a postback or set from
        // `Cat`.
        CMD.Parameters.AddWithValue("@ShopCatID", ddlShopCat.SelectedValue);
        DataTable dt = new DataTable();
        using (MySqlDataAdapter da = new MySqlDataAdapter(CMD))
        {
            da.Fill(dt);
        }
        return dt;
    }

}
