/*
 * Checks three app scenarios, each starting from Scena.Nuova and advancing frames through Host:
 * the timing of the splash fader, the update notice that shows only for a new Host.Version, and
 * sharing a screenshot PNG through a call recorded in Host.PhoneCalls.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AppTest
{
    [Fact]
    public void Splash()
    {
        Scena.Nuova();
        var f = Scena.Oggetto<Fader>("fader");
        var ov = new GameObject("overlay", typeof(RectTransform));
        ov.transform.SetParent(f.transform);
        f.fader = (RectTransform)ov.transform;
        f.fader.localScale = Vector3.zero;
        f.faderGroup = ov.AddComponent<CanvasGroup>();
        var menu = new GameObject("menu");
        // Expected timeline: at 0.1 s the menu is still there; by 0.3 s the menu and the main
        // camera are gone and the overlay has full scale; at 1.1 s alpha is between 0.3 and 0.5;
        // by 1.6 s alpha is 0 and the fader is deactivated but not destroyed.
        Host.StepSeconds(0.1f);
        Assert.False(menu == null);
        Host.StepSeconds(0.2f);
        Assert.True(menu == null && Camera.main == null);
        Assert.Equal(Vector3.one, f.fader.localScale);
        Host.StepSeconds(0.8f);
        Assert.InRange(f.faderGroup.alpha, 0.3f, 0.5f);
        Assert.True(f.gameObject.activeSelf);
        Host.StepSeconds(0.5f);
        Assert.Equal(0f, f.faderGroup.alpha);
        Assert.False(f.gameObject.activeSelf);
        Assert.False(f == null);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void UpdateNotice()
    {
        Scena.Nuova();
        (GameObject, Text) Avvio()
        {
            var b = Scena.Oggetto<BulletinBoard>("board");
            var avviso = new GameObject("avviso");
            avviso.SetActive(false);
            // The bulletin field is non-public, so it is set by reflection, and each call to Avvio
            // adds a new board with its own notice.
            typeof(BulletinBoard).GetField("bulletin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(b, avviso);
            b.versione = avviso.AddComponent<Text>();
            Host.Step();
            return (avviso, b.versione);
        }
        Assert.False(Avvio().Item1.activeSelf);
        Assert.False(Avvio().Item1.activeSelf);
        Host.Version = "1.1";
        var (a, t) = Avvio();
        Assert.True(a.activeSelf);
        Assert.Equal("1.1", t.text);
        Assert.False(Avvio().Item1.activeSelf);
    }

    [Fact]
    public void ShareScreenshot()
    {
        Scena.Nuova();
        string file = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.Delete(file);
        var s = Scena.Oggetto<ShareMio>("share");
        s.subject = "Guarda"; s.text = "Antistress";
        s.Share();
        Assert.Empty(Host.PhoneCalls);
        Host.Step();
        var c = Assert.Single(Host.PhoneCalls);
        Assert.Equal(new object[] { new[] { file }, "Guarda", "Antistress" }, c.Args);
        byte[] png = File.ReadAllBytes(file);
        // Bytes 16 to 23 of a PNG are the IHDR width and height, big-endian: 4*256+56 = 1080 and
        // 7*256+128 = 1920.
        Assert.Equal(new byte[] { 0, 0, 4, 56, 0, 0, 7, 128 }, png[16..24]);   // 1080 x 1920
    }
}
