<%@ Page Language="C#" AutoEventWireup="true" CodeFile="QuestionManage.aspx.cs" Inherits="manage_Question_QuestionManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>题库管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>后台管理 &gt;&gt; 试题管理 &gt;&gt; 题库管理 <asp:Label ID="lblPaper" runat="server" /></div>
    <asp:GridView ID="gvCard" runat="server" AutoGenerateColumns="false"
        OnRowDataBound="gvCard_RowDataBound" OnRowCommand="gvCard_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="选择">
                <ItemTemplate><asp:CheckBox ID="chkSel" runat="server" />
                    <asp:HiddenField ID="hfId" runat="server" Value='<%# Eval("p_id") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="试题标题">
                <ItemTemplate><asp:HyperLink ID="lbTitle" runat="server" Text='<%# Eval("p_title") %>' /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="题型"><ItemTemplate><asp:Label ID="lblType" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="分类"><ItemTemplate><asp:Label ID="lblClass" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="知识点"><ItemTemplate><asp:Label ID="lblKnow" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="难度"><ItemTemplate><asp:Label ID="lblDiff" runat="server" /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate><asp:LinkButton runat="server" CommandName="Upd" CommandArgument='<%# Eval("p_id") %>' Text="修改" />
                    <asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("p_id") %>' Text="删除" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div id="nocontent" runat="server">题库中还没有试题!</div>
    <div>
        <asp:CheckBox ID="CheckSelectAll" runat="server" Text="全选" AutoPostBack="true" OnCheckedChanged="CheckSelectAll_CheckedChanged" />
        <asp:Button ID="BtnDelete" runat="server" Text="删除选中试题" OnClick="BtnDelete_Click" />
    </div>
    <div>
        共 <asp:Label ID="Allnum" runat="server" /> 道试题
        <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Prevpage" runat="server" />
        <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
        页次: <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageCount" runat="server" />页
        <asp:TextBox ID="txtPage" runat="server" Width="30" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" />道试题/页
        转到第 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="txtPage_TextChanged" /> 页
    </div>
    </form>
</body>
</html>
