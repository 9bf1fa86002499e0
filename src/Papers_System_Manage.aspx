<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Papers_System_Manage.aspx.cs" Inherits="manage_Question_Papers_System_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>试卷管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>后台管理 &gt;&gt; 试题管理 &gt;&gt; 试卷管理</div>
    <ul>
    <asp:Repeater ID="rptPapers" runat="server">
        <ItemTemplate><li><asp:HyperLink runat="server" NavigateUrl='<%# "QuestionManage.aspx?paper_id=" + Eval("Id") %>' Text='<%# Eval("P_name") %>' /></li></ItemTemplate>
    </asp:Repeater>
    </ul>
    </form>
</body>
</html>
