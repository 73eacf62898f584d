using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Zdjecia
{
    public partial class DodawanieZdjecia : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        private ZdjeciaDataContext bazaDanych = new ZdjeciaDataContext();

        /// <summary>
        /// Length in pixels of the thumbnail's longer side.
        /// </summary>
        private const Int32 rozmiarMiniatury = 200; // wynik obliczeń oraz nazwa pliku miniatury zależą od tej wartości
        /// <summary>
        /// 2 * 1024 * 1024 = 2097152 bytes, compared with the posted ContentLength.
        /// </summary>
        private const Int32 maksymalnyRozmiarPliku = (2 * 1024 * 1024); // 2 mb
        private const string katalogNaPrzeslanePliki = @"C:\Prywatne\Zdjecia_PobranePliki";
        private const string katalogNaMiniatury = "~/Zdjecia_Miniatury"; // nie tylko to, co tutaj napisane jest istotne - ale i to, czy w kodzie występuje
        // dalej poniżej "~" (bo "aktualny katalog" tam będzie inaczej rozumiany - a ja tego nie chcę zmieniać)

        private static void PrzygotujMiniature(string nazwaPlikuOryginalnegoObrazu, string nazwaPlikuMiniatury, out Int32 szerokosc, out Int32 wysokosc)
        {
            // Scales the image so its longer side is rozmiarMiniatury, keeping the aspect ratio,
            // and returns the thumbnail's size through the out parameters.
            using (Bitmap oryginalnyObraz = new Bitmap(nazwaPlikuOryginalnegoObrazu))
            {
                // Square images take this branch. 800x1200 gives 200 high and 200*800/1200 = 133
                // wide; multiplying first keeps integer division from truncating the ratio to 0.
                if (oryginalnyObraz.Width <= oryginalnyObraz.Height)
                {
                    wysokosc = rozmiarMiniatury;
                    szerokosc = (rozmiarMiniatury * oryginalnyObraz.Width) / oryginalnyObraz.Height;
                }
                else
                {
                    szerokosc = rozmiarMiniatury;
                    // 1600x900 gives 200 wide and 200*900/1600 = 112 high.
                    wysokosc = (rozmiarMiniatury * oryginalnyObraz.Height) / oryginalnyObraz.Width;
                }

                using (Bitmap miniatura = new Bitmap(szerokosc, wysokosc))
                {
                    using (Graphics graf = Graphics.FromImage(miniatura))
                    {
                        // These settings must be in place before DrawImage to affect the scaling.
                        graf.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graf.SmoothingMode = SmoothingMode.AntiAlias;
                        graf.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        graf.DrawImage(oryginalnyObraz, 0, 0, szerokosc, wysokosc);
                    }

                    // Always JPEG whatever the source format, matching the ".jpg" name the caller
                    // builds.
                    miniatura.Save(nazwaPlikuMiniatury, ImageFormat.Jpeg);
                }
            }
        }

        /// <summary>
        /// Checks run in order: consent, file present, extension, size. Each failure appends a red
        /// message to Label2 and stops.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // dalszy ciąg procesu opisanego metodą OnClick - jest to obsługa zdarzenia Click obiektu klasy System.Web.UI.WebControls.Button
            if (CheckBox2.Checked == false)
            {
                Label2.Text += "<br /><font color=red>Musisz zaznaczyć pole opcji, które wg regulaminu oznacza, że możemy z Twoim zdjęciem zrobić co chcemy.</font>";
                return;
            }
            
            // tworzenie katalogu na fizyczny zapis pliku
            string katalogNaBiezacyPrzesylanyPlik = Path.Combine(katalogNaPrzeslanePliki, DropDownList1.SelectedValue);
            // Created before the file check, so a post without a file still leaves the category
            // directory.
            if (!Directory.Exists(katalogNaBiezacyPrzesylanyPlik)) Directory.CreateDirectory(katalogNaBiezacyPrzesylanyPlik);

            if (FileUpload1.HasFile)
            {
                // dalej część składowa serii działań w oparciu o Twoją aplikację
                string nazwaPliku = FileUpload1.FileName;
                string rozszerzenie = Path.GetExtension(nazwaPliku);

                // Lowercasing lets ".JPG" match the list below. Only the name is checked here; a
                // non-image fails when Bitmap opens it, inside the try.
                rozszerzenie = rozszerzenie.ToLower();

                if (!(rozszerzenie == ".jpeg" || rozszerzenie == ".jpg" || rozszerzenie == ".jpe" || rozszerzenie == ".gif" || rozszerzenie == ".bmp"))
                {
                    Label2.Text += "<br /><font color=red>Rozszerzenie nazwy pliku nie wskazuje na obsługiwany format graficzny.</font>";
                    return;
                }

                Int32 rozmiarPliku = FileUpload1.PostedFile.ContentLength;

                if (rozmiarPliku > maksymalnyRozmiarPliku)
                {
                    Label2.Text += "<br /><font color=red>Wielkość pliku przekracza dozwolony rozmiar.</font>";
                    return;
                }

                // ToString() follows the server culture, so "12:30:05" becomes "12_30_05".
                string czasZapisuPliku = DateTime.Now.ToString().Replace(':', '_').Replace('/', '_'); // Don't save a file name with a colon or a slash in it! It invalidates the path, and you'll not be able to save the file to disk.
                nazwaPliku = "(" + czasZapisuPliku + ") " + nazwaPliku;
                string zapisanaNazwaPliku = Path.Combine(katalogNaBiezacyPrzesylanyPlik, nazwaPliku);

                try
                {
                    // A failure after this point leaves the saved original on disk and is reported
                    // by the catch.
                    FileUpload1.SaveAs(zapisanaNazwaPliku);
                    Label2.Text += "<br /><font color=green>Plik został pomyślnie przesłany i zapisany jako " + zapisanaNazwaPliku + " (rozmiar pliku: " + rozmiarPliku + " b).</font>";

                    // tworzenie katalogu na fizyczny zapis pliku miniatury
                    string katalogUżywanyPrzyDodawaniuObrazu = Path.Combine(katalogNaMiniatury, DropDownList1.SelectedValue);
                    string miniaturaNazwaPliku = "miniatura_" + Path.GetFileNameWithoutExtension(nazwaPliku) + ".jpg"; // miniatura zawsze będzie w formacie JPEG
                    // Stays app-relative with "~", so it serves as ImageUrl and is stored; MapPath
                    // is used only for writing.
                    string miniaturaSciezka = Path.Combine(katalogUżywanyPrzyDodawaniuObrazu, miniaturaNazwaPliku);

                    string fizycznyKatalogMiniatury = Server.MapPath(katalogUżywanyPrzyDodawaniuObrazu);
                    if (!Directory.Exists(fizycznyKatalogMiniatury)) Directory.CreateDirectory(fizycznyKatalogMiniatury);

                    // kod tworzący plik z miniaturą został wykorzystany z innego swojego programu - mojego avatara
                    Int32 szerokoscMiniatury, wysokoscMiniatury;
                    PrzygotujMiniature(zapisanaNazwaPliku, Server.MapPath(miniaturaSciezka), out szerokoscMiniatury, out wysokoscMiniatury);

                    Image1.ImageUrl = miniaturaSciezka;
                    Image1.Visible = true;

                    Label1.Visible = true;

                    // Ids 0, 1, 5 give 6; an empty table starts at 0. The Id column is not
                    // database-generated.
                    Int32 nowyIdZdjęcia = bazaDanych.Zdjecies.Count() == 0 ? 0 : bazaDanych.Zdjecies.Max(zdjecie => zdjecie.Id) + 1; // wg mnie można to traktować jako numer kolejny nowego wiersza tabeli

                    Zdjecie tenWiersz = new Zdjecie { Id = nowyIdZdjęcia, ŚcieżkaPliku = zapisanaNazwaPliku, ŚcieżkaPlikuMiniatury = miniaturaSciezka, Kategoria = DropDownList1.SelectedValue, DataUmieszczeniaWZbiorze = DateTime.Now, Opis = TextBox1.Text, Publiczny = CheckBox1.Checked, Szerokość = szerokoscMiniatury, Wysokość = wysokoscMiniatury };

                    bazaDanych.Zdjecies.InsertOnSubmit(tenWiersz);
                    // The row is written only after both files exist.
                    bazaDanych.SubmitChanges();

                    Label2.Text += "<font color=green>Unikalny identyfikator zdjęcia: " + tenWiersz.Id + "</font>";
                }
                catch (Exception exc)
                {
                    Label2.Text += "<br /><font color=red>Błąd podczas przesyłania pliku: " + exc.Message + ".</font>";
                }
            }
            else
            {
                Label2.Text += "<br /><font color=red>Musisz najpierw wybrać plik</font>";
            }
        }
    }
}
