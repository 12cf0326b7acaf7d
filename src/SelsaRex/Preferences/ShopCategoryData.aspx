<%@ Page Language="C#" Inherits="Preferences_ShopCategoryData" %>
<html>
<head><title>Shop Category Data</title></head>
<body>
<form id="form1" runat="server">
    <asp:DropDownList ID="ddlShopCat" runat="server" AutoPostBack="true" />
    <asp:TextBox ID="txtShopCatName" runat="server" />
    <asp:Button ID="btnAddShopCatName" runat="server" Text="Add" OnClick="btnAddShopCatName_Click" />
    <div id="tbContent" runat="server"></div>
</form>
</body>
</html>
