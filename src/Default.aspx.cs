using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Linq;

namespace Zdjecia
{
    public partial class Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Copies the photo whose stored path comes as the command argument into the page's folder
        /// and redirects the browser to that copy.
        /// </summary>
        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // kopiowanie zdjęcia do katalgogu witryny WWW    
            string sciezka = (string)e.CommandArgument; // wynikiem tej operacji jest ścieżka do pliku z zdjęciem
            Int32 idZdjecia;
            using (ZdjeciaDataContext bazaDanych = new ZdjeciaDataContext())
            {
                // With no matching row nothing is copied, so Max below never runs on an empty set.
                if (!bazaDanych.Zdjecies.Any(zdjecie => zdjecie.ŚcieżkaPliku == sciezka)) return;
                // If several rows share the path, the highest Id names the copy.
                idZdjecia = bazaDanych.Zdjecies.Where(zdjecie => zdjecie.ŚcieżkaPliku == sciezka).Max(zdjecie => zdjecie.Id);
            }
            // Id 7 with a ".jpg" path gives "zdjęcie_7.jpg", which later clicks overwrite.
            String nazwaKopiiZdjecia = "zdjęcie_" + idZdjecia + Path.GetExtension(sciezka); // każde zdjęcie ma własną kopię
            File.Copy(sciezka, Server.MapPath(nazwaKopiiZdjecia), true);
            // konieczne jest tu przekierowanie na kopię zdjęcia, bo rozmiar zdjęcia, w przeciwieństwie do rozmiaru ekranu, może przekraczać mozliwość okna przeglądarki
            Response.Redirect(nazwaKopiiZdjecia);
        }
    }
}
