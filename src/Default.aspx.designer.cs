namespace Zdjecia
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.LinqDataSource LinqDataSource1;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.WebControls.LinqDataSource LinqDataSource2;

        protected global::System.Web.UI.WebControls.Repeater Repeater1;
    }
}
