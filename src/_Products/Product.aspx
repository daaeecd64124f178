<%@ Page Language="C#" MasterPageFile="~/page/Internet.master" AutoEventWireup="true" CodeFile="Product.aspx.cs" Inherits="_Products_Product" %>
<%@ MasterType VirtualPath="~/page/Internet.master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:Repeater ID="rptProduct" runat="server" OnItemDataBound="rptProduct_ItemDataBound" OnItemCommand="btnCart_Click">
        <ItemTemplate>
            <asp:Literal ID="litItemId" runat="server" Visible="false" Text='<%# Eval("ItemId") %>' />
            <asp:ImageButton ID="imgbtnPhoto" runat="server" AlternateText="Photo" />
            <h2><asp:Literal ID="litName" runat="server" /></h2>
            <p><asp:Literal ID="litDescription" runat="server" /></p>
            <p><asp:Literal ID="litPrice" runat="server" /></p>
            <p>Sold by <asp:HyperLink ID="hyperlinkLegal" runat="server" /></p>
            <asp:Button ID="btnCart" runat="server" Text="Add to cart" CommandName="addCart" CommandArgument='<%# Eval("ItemId") %>' />
            <asp:Button ID="btnViewCart" runat="server" Text="View cart" CommandName="viewCart" />
        </ItemTemplate>
    </asp:Repeater>
    <h3>Related items</h3>
    <asp:DataList ID="rptProducts" runat="server" RepeatDirection="Horizontal" OnItemDataBound="rptProducts_ItemDataBound" OnItemCommand="btnButton_Click">
        <ItemTemplate>
            <asp:Literal ID="litItemId" runat="server" Visible="false" Text='<%# Eval("ItemId") %>' />
            <asp:ImageButton ID="imgbtnPhoto" runat="server" AlternateText="Photo" CommandName="photoClick" CommandArgument='<%# Eval("ItemId") %>' />
            <p><asp:Literal ID="litName" runat="server" /></p>
            <p><asp:Literal ID="LitPrice" runat="server" /></p>
        </ItemTemplate>
    </asp:DataList>
    <asp:LinkButton ID="lbPrev" runat="server" Text="Prev" Visible="false" OnClick="lbPrev_Click" />
    <asp:Label ID="lblPage" runat="server" />
    <asp:LinkButton ID="lbNext" runat="server" Text="Next" Visible="false" OnClick="lbNext_Click" />
</asp:Content>
