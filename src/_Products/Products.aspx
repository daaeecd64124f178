<%@ Page Language="C#" MasterPageFile="~/page/Internet.master" AutoEventWireup="true" CodeFile="Products.aspx.cs" Inherits="_Products_Products" %>
<%@ MasterType VirtualPath="~/page/Internet.master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <asp:DataList ID="rptProducts" runat="server" OnItemDataBound="rptProducts_ItemDataBound" OnItemCommand="btnButton_Click">
        <ItemTemplate>
            <asp:Literal ID="litItemId" runat="server" Visible="false" Text='<%# Eval("ItemId") %>' />
            <asp:ImageButton ID="imgbtnPhoto" runat="server" AlternateText="Photo" CommandName="photoClick" CommandArgument='<%# Eval("ItemId") %>' />
            <h3><asp:Literal ID="litName" runat="server" /></h3>
            <p><asp:Literal ID="LitPrice" runat="server" />
                <asp:Literal ID="Literal1" runat="server" Visible="false" Text="Special:" />
                <asp:Literal ID="LitSpecialPrice" runat="server" Visible="false" /></p>
            <p><asp:Literal ID="litDescription" runat="server" Text='<%# Eval("Description") %>' />
                <asp:HyperLink ID="hyperlinkProduct" runat="server" Visible="false" Text="more" NavigateUrl='<%# "~/_Products/Product.aspx?ID=" + Eval("ItemId") %>' /></p>
            <asp:Button ID="btnAddToCart" runat="server" Text="Add to cart" CommandName="addToCart" CommandArgument='<%# Eval("ItemId") %>' />
            <asp:Button ID="btnMoreInfo" runat="server" Text="More Info" CommandName="MoreInfo" CommandArgument='<%# Eval("ItemId") %>' />
        </ItemTemplate>
    </asp:DataList>
    <asp:LinkButton ID="lbPrev" runat="server" Text="Prev" Enabled="false" OnClick="lbPrev_Click" />
    <asp:Label ID="lblPage" runat="server" />
    <asp:LinkButton ID="lbNext" runat="server" Text="Next" Enabled="false" OnClick="lbNext_Click" />
</asp:Content>
