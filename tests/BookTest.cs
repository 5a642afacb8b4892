/*
 * BookTest builds a Libro with a Book component and six page sprites. It checks the generated page
 * array, the page-number text, the page-turn sound, the markers sottoSX and sottoDX, and the
 * vibrations. AA is called by hand after each change to currentPage. Mandala checks that one item
 * per ring is active, that picking a colour moves the selector, that colouring toggles and can be
 * undone, and that Scala resizes the content.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BookTest
{
    /// <summary>
    /// Rt makes a bare RectTransform at (0,y). It serves both as the limits posSotto and posSopra
    /// and as the two markers.
    /// </summary>
    static RectTransform Rt(float y) { var r = (RectTransform)new GameObject("r", typeof(RectTransform)).transform; r.anchoredPosition = new Vector2(0, y); return r; }

    [Fact]
    public void Book()
    {
        Scena.Nuova();
        var l = Scena.Oggetto<Libro>("Libro"); var b = l.book = l.gameObject.AddComponent<Book>();
        l.testo = l.gameObject.AddComponent<Text>(); l.suoni = Scena.Clips("pagina", 2);
        l.posSotto = Rt(-100); l.posSopra = Rt(100); var sx = l.sottoSX = Rt(0); var dx = l.sottoDX = Rt(0);
        var s = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
        l.copertina = s[0]; l.pagSXvuota = s[1]; l.pagDXvuota = s[2]; l.pagSX = s[3]; l.pagDX = s[4]; l.copertinaBack = s[5];
        Host.Step();
        var p = b.bookPages; int n = p.Length;
        Assert.True(n % 2 == 0 && n >= 100 && n <= 200);
        // The layout is cover, empty left, then right page at the start, and empty right then back
        // cover at the end. Between them, even indices hold right sprites and odd indices hold
        // left sprites, each either filled or empty.
        Assert.Equal(new[] { s[0], s[1], s[4] }, p.Take(3));
        Assert.Equal(new[] { s[2], s[5] }, p.Skip(n - 2));
        for (int i = 3; i < n - 2; i++) Assert.Contains(p[i], i % 2 == 0 ? new[] { s[4], s[2] } : new[] { s[3], s[1] });
        Assert.True(l.testo.text == "1" && Scena.Suona() == null && !sx.gameObject.activeSelf);
        // The text matches currentPage / 2 + 1: page 0 shows 1 and page 10 shows 6.
        b.currentPage = 10; l.AA();
        Assert.Equal("6", l.testo.text);
        Assert.StartsWith("pagina", Scena.Suona());
        Assert.True(sx.gameObject.activeSelf && dx.gameObject.activeSelf);
        // Each marker moves in from its limit by the 200-unit span times currentPage / n. For
        // example, with n = 100 at page 10, sx drops from 100 to 80 and dx rises from -100 to -80.
        Assert.Equal(100 - 2000f / n, sx.anchoredPosition.y, 3);
        Assert.Equal(-100 + 2000f / n, dx.anchoredPosition.y, 3);
        b.currentPage = n - 2; l.AA();
        // On the last spread the right marker is hidden. On page 2, as on page 0, the left marker
        // is hidden.
        Assert.False(dx.gameObject.activeSelf);
        b.currentPage = 2; l.AA();
        Assert.True(!sx.gameObject.activeSelf && dx.gameObject.activeSelf);
        Assert.Equal(new long[] { 6, 6, 6, 6 }, Host.Vibrations);
    }

    [Fact]
    public void Mandala()
    {
        Scena.Nuova();
        var m = Scena.Oggetto<Mandala>("Mandala");
        // Anello builds three inactive objects. After the first step, exactly one per ring must be
        // active.
        GameObject[] Anello() => Enumerable.Range(0, 3).Select(i => { var g = new GameObject(); g.SetActive(false); return g; }).ToArray();
        m.primoGirone = Anello(); m.secondoGirone = Anello(); m.terzoGirone = Anello();
        m.content = Scena.Punto(); m.selettoreColore = Rt(0); m.pulsanteUndo = new GameObject();
        Host.Step();
        foreach (var a in new[] { m.primoGirone, m.secondoGirone, m.terzoGirone }) Assert.Single(a, g => g.activeSelf);
        var rosso = new Color(1, 0, 0); var c = Rt(4).gameObject.AddComponent<Image>(); c.color = rosso;
        m.SendColor(c);
        Assert.True(m.coloreAttivo == rosso && m.selettoreColore.anchoredPosition == new Vector2(0, 4));
        c = m.gameObject.AddComponent<Image>(); c.color = Color.black;
        // The first Colora applies the active red. A second Colora on the same image turns it
        // white. Undo restores red and hides the undo button.
        m.Colora(c);
        Assert.Equal(rosso, c.color);
        m.Colora(c);
        Assert.Equal(Color.white, c.color);
        m.Undo();
        Assert.True(c.color == rosso && !m.pulsanteUndo.activeSelf);
        m.Scala(1.5f);
        Assert.Equal(Vector3.one * 1.5f, m.content.localScale);
    }
}
