<%@ Page Language="C#" MasterPageFile="~/page/Internet.master" AutoEventWireup="true" CodeFile="CheckOut.aspx.cs" Inherits="_Cart_CheckOut" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <h2>Your cart</h2>
    <asp:BulletedList ID="blCart" runat="server" />
    <p>Total: <asp:Literal ID="litTotal" runat="server" /></p>
</asp:Content>
