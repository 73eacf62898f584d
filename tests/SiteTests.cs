// Tests of the jobs of Zdjecia through the running site (./test.sh starts it with an empty database).
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class SiteTests
{
    const string Form = "ctl00$ContentPlaceHolder1$";
    /// <summary>
    /// Redirects are not followed, so that Open can read the 302 answer's Location header itself.
    /// Header values are decoded as UTF-8 because that location holds the Polish file name
    /// "zdjęcie_".
    /// </summary>
    readonly HttpClient http = new(new SocketsHttpHandler { AllowAutoRedirect = false, ResponseHeaderEncodingSelector = (_, _) => Encoding.UTF8 })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/"),
    };

    // A 24-bit BMP of the given size, named so that test.sh can remove its thumbnail.
    static (string Name, byte[] Data) Picture(int width, int height)
    {
        // BMP rows are padded to a multiple of 4 bytes. For width 30, the 90 pixel bytes give (90
        // + 3) / 4 * 4 = 92.
        var row = (width * 3 + 3) / 4 * 4;
        // The 54 bytes are a 14-byte file header followed by the 40-byte info header written at
        // offset 14.
        var data = new byte[54 + row * height];
        "BM"u8.CopyTo(data);
        BitConverter.GetBytes(data.Length).CopyTo(data, 2);
        BitConverter.GetBytes(54).CopyTo(data, 10);
        BitConverter.GetBytes(40).CopyTo(data, 14);
        BitConverter.GetBytes(width).CopyTo(data, 18);
        BitConverter.GetBytes(height).CopyTo(data, 22);
        BitConverter.GetBytes((short)1).CopyTo(data, 26);
        BitConverter.GetBytes((short)24).CopyTo(data, 28);
        // The pixel bytes depend only on their position, so two pictures of the same size hold
        // identical data and differ only in their names.
        for (var i = 54; i < data.Length; i++) data[i] = (byte)(i * 7);
        return ($"zdjecia-test-{Guid.NewGuid():N}.bmp", data);
    }

    /// <summary>
    /// Only hidden fields whose names start with two underscores are collected, such as the page
    /// state. The pattern expects name, id and value in that order, and each value is HTML-decoded
    /// back to what the browser would post.
    /// </summary>
    static Dictionary<string, string> Hidden(string page) =>
        Regex.Matches(page, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));

    async Task<string> Upload(string? name, byte[] data, string category = "miasta", bool isPublic = true, bool terms = true)
    {
        // Each upload first fetches the form, so that the posted hidden state comes from that
        // page.
        var fields = Hidden(await http.GetStringAsync("DodawanieZdjecia.aspx"));
        fields[Form + "DropDownList1"] = category;
        fields[Form + "TextBox1"] = "opis";
        // The button's name and value in the form data make the page treat the post as a click on
        // Button1.
        fields[Form + "Button1"] = "Wyślij";
        // An unchecked box is left out of the form entirely, as a browser does.
        if (isPublic) fields[Form + "CheckBox1"] = "on";
        if (terms) fields[Form + "CheckBox2"] = "on";
        var content = new MultipartFormDataContent();
        foreach (var (key, value) in fields) content.Add(new StringContent(value), key);
        var file = new ByteArrayContent(data);
        file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        // With a null name, the quoted file name is empty, which is how the refusal test sends no
        // file.
        file.Headers.ContentDisposition = new("form-data") { Name = $"\"{Form}FileUpload1\"", FileName = $"\"{name}\"" };
        content.Add(file);
        return await (await http.PostAsync("DodawanieZdjecia.aspx", content)).Content.ReadAsStringAsync();
    }

    /// <summary>
    /// If the page shows no identifier, int.Parse throws, so a discarded Id(...) call still fails
    /// the test when an upload is refused.
    /// </summary>
    static int Id(string page) => int.Parse(Regex.Match(page, "Unikalny identyfikator zdjęcia: (\\d+)").Groups[1].Value);

    // The gallery page after choosing a category, as the drop-down's postback does.
    async Task<string> Gallery(string category)
    {
        var fields = Hidden(await http.GetStringAsync("Default.aspx"));
        // Setting __EVENTTARGET to the drop-down makes the post look like its automatic postback
        // after a change of selection.
        fields["__EVENTTARGET"] = Form + "DropDownList1";
        fields[Form + "DropDownList1"] = category;
        return await (await http.PostAsync("Default.aspx", new FormUrlEncodedContent(fields))).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task Gallery_ListsCategories_AndShowsPublicPhotosOfTheChosenCategoryOnly()
    {
        var page = await http.GetStringAsync("Default.aspx");
        Assert.Contains("value=\"przyroda\">Przyroda</option>", page);
        Assert.Contains("value=\"miasta\">Miasta</option>", page);

        var (publicName, publicData) = Picture(40, 30);
        var (privateName, privateData) = Picture(40, 30);
        Id(await Upload(publicName, publicData));
        Id(await Upload(privateName, privateData, isPublic: false));
        var stem = Path.GetFileNameWithoutExtension(publicName);

        var cities = await Gallery("miasta");
        // The thumbnail's file name ends with the upload's unique stem and is a .jpg, whatever the
        // original format; it is shown at 200×150.
        Assert.Matches($"<input type=\"image\"[^>]*src=\"Zdjecia_Miniatury/miasta/miniatura_[^\"]*{stem}.jpg\"[^>]*style=\"height:150px;width:200px;\"", cities);
        Assert.DoesNotContain(Path.GetFileNameWithoutExtension(privateName), cities);
        Assert.DoesNotContain(stem, await Gallery("przyroda"));
    }

    [Fact]
    public async Task FullSize_RedirectsEachPhotoToItsOwnCopyOfTheOriginal()
    {
        // The two sizes give files of different lengths, 54 + 92·20 = 1894 bytes and 54 + 60·30 =
        // 1854 bytes, so each redirect's copy can be matched to its own original.
        var first = Picture(30, 20);
        var second = Picture(20, 30);
        var firstId = Id(await Upload(first.Name, first.Data, "przyroda"));
        var secondId = Id(await Upload(second.Name, second.Data, "przyroda"));

        var firstCopy = await Open(first.Name);
        var secondCopy = await Open(second.Name);

        Assert.Equal(first.Data, await http.GetByteArrayAsync(Uri.EscapeDataString(firstCopy.TrimStart('/'))));
        Assert.Equal(second.Data, await http.GetByteArrayAsync(Uri.EscapeDataString(secondCopy.TrimStart('/'))));
        Assert.EndsWith($"/zdjęcie_{firstId}.bmp", firstCopy);
        Assert.EndsWith($"/zdjęcie_{secondId}.bmp", secondCopy);
    }

    // Clicks the photo's thumbnail in the gallery and returns where the 302 answer sends the browser.
    async Task<string> Open(string name)
    {
        var page = await Gallery("przyroda");
        // The name is taken from the image input whose markup contains the photo's stem.
        var button = Regex.Match(page, $"<input type=\"image\" name=\"([^\"]+)\"[^>]*{Path.GetFileNameWithoutExtension(name)}").Groups[1].Value;
        var fields = Hidden(page);
        fields[Form + "DropDownList1"] = "przyroda";
        // A browser submits a click on an image input as the name with .x and .y coordinates
        // appended.
        fields[button + ".x"] = "5";
        fields[button + ".y"] = "5";

        var click = await http.PostAsync("Default.aspx", new FormUrlEncodedContent(fields));

        Assert.Equal(HttpStatusCode.Found, click.StatusCode);
        return click.Headers.Location!.OriginalString;
    }

    [Fact]
    public async Task Upload_StoresRowsWithTheNextId_AndMakes200PxThumbnailsKeepingProportions()
    {
        var wide = Picture(300, 150);
        var tall = Picture(100, 300);

        var first = await Upload(wide.Name, wide.Data);
        var second = await Upload(tall.Name, tall.Data);

        Assert.Contains("<font color=green>Plik został pomyślnie przesłany", first);
        // Two uploads in a row must receive consecutive identifiers.
        Assert.Equal(Id(first) + 1, Id(second));
        // A 300×150 picture is scaled to width 200, so its height becomes 150·200/300 = 100.
        Assert.Equal((200, 100), await ThumbnailSize(first));
        // A 100×300 picture is scaled to height 200, so its width is 100·200/300 = 66.67, which is
        // expected to be cut down to 66.
        Assert.Equal((66, 200), await ThumbnailSize(second));
    }

    // Width and height from the JPEG's start-of-frame marker of the thumbnail that the page shows.
    async Task<(int, int)> ThumbnailSize(string page)
    {
        var src = Regex.Match(page, "<img id=\"ctl00_ContentPlaceHolder1_Image1\" src=\"([^\"]+)\"").Groups[1].Value;
        var jpeg = await http.GetByteArrayAsync(src.Replace(" ", "%20"));
        // Scanning starts after the 2-byte start-of-image marker. Each segment's big-endian length
        // at +2 counts its own two length bytes, so the scan jumps 2 + length to reach the next
        // marker. The scan stops at a baseline or progressive start-of-frame marker.
        var at = 2;
        while (jpeg[at + 1] is not (0xC0 or 0xC2)) at += 2 + (jpeg[at + 2] << 8 | jpeg[at + 3]);
        // In the start-of-frame segment, the byte at +4 is the precision, the height follows at +5
        // and the width at +7, both big-endian.
        return (jpeg[at + 7] << 8 | jpeg[at + 8], jpeg[at + 5] << 8 | jpeg[at + 6]);
    }

    [Theory]
    [InlineData(false, "zdjecia-test-terms.bmp", 100, "Musisz zaznaczyć pole opcji")]
    [InlineData(true, null, 0, "Musisz najpierw wybrać plik")]
    [InlineData(true, "zdjecia-test-text.txt", 100, "Rozszerzenie nazwy pliku nie wskazuje na obsługiwany format graficzny.")]
    [InlineData(true, "zdjecia-test-big.jpg", 2 * 1024 * 1024 + 1, "Wielkość pliku przekracza dozwolony rozmiar.")]
    public async Task Upload_Refuses_WithItsRedMessage(bool terms, string? name, int size, string message)
    {
        // The file's content is all zero bytes, so only its name, its size and the terms box
        // decide the outcome.
        var page = await Upload(name, new byte[size], terms: terms);

        Assert.Contains("<font color=red>" + message, page);
        Assert.DoesNotContain("Unikalny identyfikator", page);
    }
}
