/*
 * Drives a Bottone through pointer down, up and exit calls. It checks the sprite animations, the
 * icon scale curve, the sounds and a strength-20 vibration. The event must fire only on a release
 * that leaving did not cancel. The last lines toggle a BottoneSwitch between its two sprites.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class MenuButtonTest
{
    /// <summary>
    /// Makes n distinct sprites so that Assert.Same can tell which frame is shown.
    /// </summary>
    static Sprite[] Sp(int n) { var s = new Sprite[n]; for (int i = 0; i < n; i++) s[i] = new Sprite(); return s; }

    [Fact]
    public void MenuButton()
    {
        Scena.Nuova();
        var b = Scena.Oggetto<Bottone>("Bottone");
        b.icona = new GameObject("icona"); b.sfondo = b.gameObject.AddComponent<Image>();
        b.suonoPremuto = Scena.Clip("giu"); b.suonoLasciato = Scena.Clip("su");
        b.spritePremuto = Sp(3); b.spriteRelease = Sp(2); b.spriteCancel = Sp(2); b.velocitaAnimazione = 0.05f;
        b.curvaIcona = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        int n = 0; b.evento = new UnityEvent(); b.evento.AddListener(() => n++);
        Host.Step();
        var e = new PointerEventData(null);
        // After 0.3 s the press animation must rest on its last sprite, with the icon shrunk to
        // 0.9.
        b.OnPointerDown(e); Host.StepSeconds(0.3f);
        Assert.Same(b.spritePremuto[2], b.sfondo.sprite);
        Assert.Equal(0.9f, b.icona.transform.localScale.x, 3);
        Assert.True(Scena.Suona() == "giu" && Host.Vibrations[0] == 20);
        b.OnPointerUp(e);
        Assert.True(n == 1 && Scena.Suona() == "su");
        Host.StepSeconds(0.3f);
        Assert.Same(b.spriteRelease[1], b.sfondo.sprite);
        Assert.Equal(1f, b.icona.transform.localScale.x, 3);

        // Leaving while pressed must cancel: no event, the cancel animation, and the icon back at
        // full size.
        b.OnPointerDown(e); Host.Step(); b.OnPointerExit(e); Host.StepSeconds(0.3f); b.OnPointerUp(e); // left while pressed
        Assert.True(n == 1 && b.sfondo.sprite == b.spriteCancel[1]);
        Assert.Equal(1f, b.icona.transform.localScale.x, 3);
        b.OnPointerDown(e); b.OnPointerUp(e); Host.StepSeconds(0.3f); // the press animation is stopped
        // A release right after the press still counts (n becomes 2) and ends on the release
        // animation.
        Assert.True(n == 2 && b.sfondo.sprite == b.spriteRelease[1]);

        var s = Scena.Oggetto<BottoneSwitch>("switch");
        s.spriteOff = b.spriteCancel[0]; s.spriteOn = b.spriteCancel[1];
        s.immagine = b.sfondo; s.immagine.sprite = s.spriteOff;
        // Each CambiaSprite call swaps between spriteOff and spriteOn.
        s.CambiaSprite(); Assert.Same(s.spriteOn, s.immagine.sprite);
        s.CambiaSprite(); Assert.Same(s.spriteOff, s.immagine.sprite);
    }
}
