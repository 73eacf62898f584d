/*
 * Code-behind for the master page shared by the site's pages; its Page_Load handler is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Zdjecia
{
    public partial class Zdjecia : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
