<%@ Page Language="C#" AutoEventWireup="true" CodeFile="QuestionGuide.aspx.cs" Inherits="manage_Question_QuestionGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>试题管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3>试题管理</h3>
    <ul>
        <li><a href="AddQuestion.aspx?Operation=Add">添加试题</a></li>
        <li><a href="QuestionManage.aspx">题库管理</a></li>
        <li><a href="Papers_System_Manage.aspx">试卷管理</a></li>
    </ul>
    </form>
</body>
</html>
