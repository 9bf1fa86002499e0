<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Login.aspx.cs" Inherits="manage_Question_Login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>管理员登录</h3>
    <p>用户名: <asp:TextBox ID="txtName" runat="server" /></p>
    <p>密&nbsp;&nbsp;码: <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
        <asp:Label ID="lblMsg" runat="server" ForeColor="Red" /></p>
    </form>
</body>
</html>
