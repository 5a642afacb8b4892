/*
 * Builds a Tastiera with two PulsanteTastiera keys wired to Touchable keep and release events.
 * Holding a key must type its letter once, sink its cap, play a press clip and vibrate every held
 * frame. Release must play a release clip and bring the cap back. A key with an empty letter sinks
 * but types nothing.
 */
using UnityEngine;
using Xunit;

public class KeyboardTest
{
    [Fact]
    public void Keyboard()
    {
        Scena.Nuova();
        var t = Scena.Oggetto<Tastiera>("Tastiera"); t.testo = t.gameObject.AddComponent<TextMesh>();
        // Creates a key at x with its own collider, shared linear curves and two-clip sound sets.
        // Returns the cap's transform so the test can read how far it sank.
        Transform Tasto(string l, float x)
        {
            var k = Scena.Oggetto<PulsanteTastiera>("tasto", new Vector3(x, 0));
            k.gameObject.AddComponent<BoxCollider>(); k.lettera = l; k.tastiera = t;
            k.pulsante = new GameObject("cap"); k.pulsante.transform.SetParent(k.transform);
            k.curvaPressione = k.curvaLascia = Scena.Lineare(); k.velocitaLascia = 0.1f;
            k.suonoPremuto = Scena.Clips("giu", 2); k.suonoLasciato = Scena.Clips("su", 2);
            var c = k.gameObject.AddComponent<Touchable>(); c.onKeep.AddListener(k.Premi); c.onRelease.AddListener(k.Lascia);
            return k.pulsante.transform;
        }
        var a = Tasto("A", -1); var vuoto = Tasto("", 1);
        Host.Step();
        // Thirty held frames must give one letter but 30 vibrations, since onKeep fires on every
        // frame.
        Scena.Tocca(0, new Vector3(-1, 0)); Host.Step(30);
        Assert.Equal("A", t.testo.text);
        Assert.True(a.localPosition.y < -0.05f);
        Assert.StartsWith("giu", Scena.Suona(1));
        Assert.Equal(30, Host.Vibrations.Count);
        Host.Lift(0); Host.Step();
        Assert.StartsWith("su", Scena.Suona());
        Host.Step(10);
        // With velocitaLascia at 0.1 the cap is expected back at rest within 10 frames.
        Assert.Equal(0, a.localPosition.y);
        // A fresh press after a full release types the letter a second time.
        Scena.Tocca(0, new Vector3(-1, 0)); Host.Step(3); Host.Lift(0); Host.Step(10);
        Assert.Equal("AA", t.testo.text);
        Scena.Tocca(0, new Vector3(1, 0)); Host.Step(3);
        Assert.True(t.testo.text == "AA" && vuoto.localPosition.y < 0);
    }
}
