/*
 * Builds a grid of sequins between the corners (-2, 2) and (2, -2) and checks how strokes across a
 * touch surface flip them. Make wires the surface's press, hold and release to Sequin's OnPress,
 * Tocca and FinisciTratto. The helpers count a sequin as up when its local x angle is within a
 * degree of 90. A fast stroke is expected to flip the sequins in its path with short vibrations, a
 * return stroke to flip them back, and a slow or sideways stroke to flip none.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SequinTest
{

    static Sequin Make()
    {
        Scena.Nuova();
        // The prefab sits at z 100, away from the grid it is copied into.
        var p = Scena.Punto(0, 0, 100).gameObject;
        p.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
        var s = Scena.Punto(0, 10).gameObject.AddComponent<Sequin>();
        var c = s.gameObject.AddComponent<BoxCollider>(); c.isTrigger = true; c.size = new Vector3(0.4f, 0.4f, 1);
        s.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        s.myTrans = s.transform; s.prefabSequin = p; s.listaSequinToccati = new List<Transform>();
        s.direzioneOrientatoInAlto = Scena.Punto(0, 0); s.direzioneOrientatoInAlto.rotation = Quaternion.Euler(90, 0, 0);
        s.angoloAltoSx = Scena.Punto(-2, 2); s.angoloBassoDx = Scena.Punto(2, -2); s.containerSequin = Scena.Punto(0, 0);
        s.gapTraRighe = 0.5f; s.distanzaTraFili = 0.35f; s.sogliaVibra = 0.1f;
        s.coloriCausali = new[] { new Color(1, 0, 0), new Color(0, 1, 0) }; s.materialeSequin = new Material((Shader)null);
        s.riflesso = Scena.Punto(0, 0); s.riflessoSprite = s.riflesso.gameObject.AddComponent<SpriteRenderer>();
        // The surface is put on layer 8 and the Touchable's mask is set to that layer alone.
        var sup = Scena.Punto(0, 0, 1).gameObject; sup.layer = 8;
        sup.AddComponent<BoxCollider>().size = new Vector3(20, 20, 0.1f);
        var t = sup.AddComponent<Touchable>(); t.layerMask = 1 << 8;
        t.onPress.AddListener(s.OnPress); t.onKeep.AddListener(s.Tocca); t.onRelease.AddListener(s.FinisciTratto);
        Host.Step();
        return s;
    }

    static bool Su(Transform t) => Mathf.Abs(t.localEulerAngles.x - 90) < 1;
    /// <summary>
    /// Takes the first child within 0.01 of (x, y); First throws when none matches, so every
    /// coordinate asserted must be a grid position.
    /// </summary>
    static bool Su(Sequin s, float x, float y) => Su(s.containerSequin.Cast<Transform>().First(t => new Vector2(t.position.x - x, t.position.y - y).magnitude < 0.01f));
    static bool Tutti(Sequin s) => s.containerSequin.Cast<Transform>().All(t => t.gameObject.activeSelf && Su(t));

    [Fact]
    public void Sequins()
    {
        var s = Make();
        Assert.Equal(64, s.containerSequin.childCount);
        // A row at y 1.5 holds a sequin at x 0.15, while the rows at y 1 and 0 hold one at x 0.
        Assert.True(Tutti(s) && Su(s, 0.15f, 1.5f)); // odd rows shifted
        Assert.Contains(s.colore, s.coloriCausali);
        Assert.True(s.colore == Scena.Cam.backgroundColor && s.colore == s.materialeSequin.color);
        Scena.Tocca(0, 0, 1.5f); Host.Step(2);
        // Both touches come before a step, so the finger jumps 3 units down and lifts in the same
        // frame.
        Scena.Tocca(0, 0, -1.5f); Host.Lift(0); // fast stroke down, released at once
        Host.StepSeconds(1);
        Assert.True(s.transform.position.y < -0.4f); // FinisciTratto carried it on
        Assert.False(Su(s, 0, 1) || Su(s, 0, 0) || Su(s, 0.15f, -0.5f));
        Assert.True(Su(s, -2, 0) && Su(s, 1.5f, 0));
        Assert.Contains(Host.Vibrations.Count, new[] { 1, 2, 3 });
        Assert.All(Host.Vibrations, m => Assert.Equal(8, m));
        Scena.Tocca(0, 0, -1.5f); Host.Step(2); // and back up
        Scena.Tocca(0, 0, 1.5f); Host.Step(12);
        Assert.True(Su(s, 0, 0));
        Host.Lift(0); Host.Step(30);
        s.Rigenera();
        Assert.True(s.containerSequin.childCount == 64 && Tutti(s));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SlowOrSidewaysStrokesFlipNothing()
    {
        var s = Make();
        Scena.Tocca(0, 0, 1); Host.Step(2);
        // Thirty steps of 0.03 move the finger slowly down, then it jumps sideways from x -2 to 2.
        for (int i = 1; i <= 30; i++) { Scena.Tocca(0, 0, 1 - i * 0.03f); Host.Step(); }
        Scena.Tocca(0, -2, -1); Host.Step(2);
        Scena.Tocca(0, 2, -1); Host.Step(15);
        Assert.True(Tutti(s) && Host.Vibrations.Count == 0);
    }
}
