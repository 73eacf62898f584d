<%@ Page Title="Zdjęcia" Language="C#" MasterPageFile="~/Zdjecia.Master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="Zdjecia.Default" %>

<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:LinqDataSource ID="LinqDataSource1" runat="server" ContextTypeName="Zdjecia.ZdjeciaDataContext" TableName="Kategorias">
    </asp:LinqDataSource>
    Kategoria:
    <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="True" DataSourceID="LinqDataSource1" DataTextField="NazwaKategorii" DataValueField="NazwaPodkatalogu">
    </asp:DropDownList>
    <br />
    <asp:LinqDataSource ID="LinqDataSource2" runat="server" ContextTypeName="Zdjecia.ZdjeciaDataContext" TableName="Zdjecies" Where="Kategoria == @Kategoria &amp;&amp; Publiczny == true">
        <WhereParameters>
            <asp:ControlParameter ControlID="DropDownList1" Name="Kategoria" PropertyName="SelectedValue" Type="String" />
        </WhereParameters>
    </asp:LinqDataSource>
    <asp:Repeater ID="Repeater1" runat="server" DataSourceID="LinqDataSource2" OnItemCommand="Repeater1_ItemCommand">
        <ItemTemplate>
            <asp:ImageButton ID="ImageButton1" runat="server" ImageUrl='<%# Eval("ŚcieżkaPlikuMiniatury") %>' Width='<%# Unit.Pixel((int)Eval("Szerokość")) %>' Height='<%# Unit.Pixel((int)Eval("Wysokość")) %>' AlternateText='<%# Eval("Opis") %>' CommandArgument='<%# Eval("ŚcieżkaPliku") %>' Visible='<%# (string)Eval("Kategoria") == DropDownList1.SelectedValue && (bool)Eval("Publiczny") %>' />
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
