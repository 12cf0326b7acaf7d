<%@ Page Language="C#" %>
<%-- Stand-in for the back office's sign-in, which is not rebuilt: any staff ID that is not empty signs in. --%>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (txtStaffID.Text.Trim() != "")
        {
            Session["StaffID"] = txtStaffID.Text.Trim();
            Response.Redirect("Preferences/ShopCategoryData.aspx");
        }
    }
</script>
<html>
<head><title>Sign in</title></head>
<body>
<form id="form1" runat="server">
    Staff ID <asp:TextBox ID="txtStaffID" runat="server" />
    <asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
</form>
</body>
</html>
