<%@ Page Language="C#" AutoEventWireup="true" CodeFile="AddQuestion.aspx.cs" Inherits="manage_Question_AddQuestion" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>试题管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>后台管理 &gt;&gt; 试题管理 &gt;&gt; <asp:Label ID="Label1" runat="server" /></div>
    <table>
        <tr><th colspan="2"><asp:Label ID="Label2" runat="server" /></th></tr>
        <tr><td>试题标题:</td><td><asp:TextBox ID="txtP_title" runat="server" Width="400" /></td></tr>
        <tr><td>试题内容:</td><td><asp:TextBox ID="txtP_Content" runat="server" TextMode="MultiLine" Rows="5" Width="400" /></td></tr>
        <tr><td>所属分类:</td><td><asp:TextBox ID="txtC_Class" runat="server" ReadOnly="true" />
            <asp:HiddenField ID="hfC_ClassId" runat="server" />
            <asp:Button ID="btnSelect" runat="server" Text="选择分类" OnClick="btnSelect_Click" />
            <asp:TreeView ID="tvClass" runat="server" OnSelectedNodeChanged="tvClass_SelectedNodeChanged" /></td></tr>
        <tr><td>题型:</td><td><asp:DropDownList ID="ddlType" runat="server" />
            <asp:TextBox ID="txtAddType" runat="server" />
            <asp:Button ID="btnAddType" runat="server" Text="添加题型" OnClick="btnAddType_Click" /></td></tr>
        <tr><td>难度:</td><td><asp:RadioButtonList ID="rblDiff" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">基础</asp:ListItem>
            <asp:ListItem Value="2">容易</asp:ListItem>
            <asp:ListItem Value="3">中等</asp:ListItem>
            <asp:ListItem Value="4">偏难</asp:ListItem>
            <asp:ListItem Value="5">极难</asp:ListItem>
        </asp:RadioButtonList></td></tr>
        <tr><td>排序:</td><td><asp:TextBox ID="Order" runat="server" Text="0" /></td></tr>
        <tr><td>所属试卷:</td><td><asp:DropDownList ID="ddPaper" runat="server" />
            <asp:TextBox ID="txtAddPaper" runat="server" />
            <asp:Button ID="btnAddPaper" runat="server" Text="添加试卷" OnClick="btnAddPaper_Click" /></td></tr>
        <tr><td>知识点:</td><td><asp:DropDownList ID="ddlKnow" runat="server" /></td></tr>
        <tr><td>答案:</td><td><asp:TextBox ID="txtAn" runat="server" TextMode="MultiLine" Rows="3" Width="400" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="EBtnSubmit" runat="server" Text="保存" OnClick="EBtnSubmit_Click" />
            <asp:Button ID="BtnBack" runat="server" Text="返回" OnClick="BtnBack_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
