<%@ Page Title="Dodawanie zdjęcia" Language="C#" MasterPageFile="~/Zdjecia.Master" AutoEventWireup="true" CodeBehind="DodawanieZdjecia.aspx.cs" Inherits="Zdjecia.DodawanieZdjecia" %>

<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:LinqDataSource ID="LinqDataSource1" runat="server" ContextTypeName="Zdjecia.ZdjeciaDataContext" TableName="Kategorias">
    </asp:LinqDataSource>
    Plik: <asp:FileUpload ID="FileUpload1" runat="server" /><br />
    Kategoria: <asp:DropDownList ID="DropDownList1" runat="server" DataSourceID="LinqDataSource1" DataTextField="NazwaKategorii" DataValueField="NazwaPodkatalogu">
    </asp:DropDownList><br />
    <asp:CheckBox ID="CheckBox1" runat="server" Text="Zdjęcie publiczne" /><br />
    Opis: <asp:TextBox ID="TextBox1" runat="server" TextMode="MultiLine"></asp:TextBox><br />
    <asp:CheckBox ID="CheckBox2" runat="server" Text="Akceptuję regulamin serwisu" /><br />
    <asp:Button ID="Button1" runat="server" Text="Wyślij" OnClick="Button1_Click" /><br />
    <asp:Label ID="Label1" runat="server" Text="Miniatura zdjęcia:" Visible="False"></asp:Label><br />
    <asp:Image ID="Image1" runat="server" Visible="False" /><br />
    <asp:Label ID="Label2" runat="server"></asp:Label>
</asp:Content>
