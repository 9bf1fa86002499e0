<%@ Page Language="C#" AutoEventWireup="true" CodeFile="QuestionsView.aspx.cs" Inherits="manage_Question_QuestionsView" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>试题管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>后台管理 &gt;&gt; 试题管理 &gt;&gt; 浏览试题</div>
    <table>
        <tr><td>试题标题:</td><td><asp:Label ID="txtP_title" runat="server" /></td></tr>
        <tr><td>试题内容:</td><td><asp:Label ID="txtP_Content" runat="server" /></td></tr>
        <tr><td>所属分类:</td><td><asp:Label ID="txtC_Class" runat="server" /></td></tr>
        <tr><td>题型:</td><td><asp:Label ID="ddlType" runat="server" /></td></tr>
        <tr><td>难度:</td><td><asp:Label ID="rblDiff" runat="server" /></td></tr>
        <tr><td>知识点:</td><td><asp:Label ID="txtKnowledge" runat="server" /></td></tr>
        <tr><td>所属试卷:</td><td><asp:Label ID="lblPaper" runat="server" /></td></tr>
        <tr><td>答案:</td><td><asp:Label ID="txtAn" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:HiddenField ID="hfId" runat="server" />
            <asp:Button ID="EBtnSubmit" runat="server" Text="修改" OnClick="EBtnSubmit_Click" />
            <asp:Button ID="BtnBack" runat="server" Text="返回列表" OnClick="BtnBack_Click" />
            <asp:Button ID="ABtnSubmit" runat="server" Text="继续添加" OnClick="ABtnSubmit_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
