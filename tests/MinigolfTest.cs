/*
 * Plays Minigolf with a camera looking straight down. Pressing the ball snaps it to the spawn and
 * stops it. Dragging away shows the arrow and trajectory, with power and arrow length set by the
 * drag, and release launches the ball opposite the drag. The hole trigger scores, plays applause
 * and moves the hole on. An over-long drag is capped.
 */
using UnityEngine;
using Xunit;

public class MinigolfTest
{
    [Fact]
    public void Minigolf()
    {
        Scena.Nuova(); // seen from above: screen up is world +z
        Scena.Cam.transform.position = new Vector3(0, 10, 0); Scena.Cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        var g = Scena.Oggetto<Minigolf>("Minigolf");
        var b = new GameObject("palla"); b.transform.localScale = Vector3.one * 0.1f;
        var r = g.pallina = b.AddComponent<Rigidbody>(); r.useGravity = false; g.sciaPallina = b.AddComponent<TrailRenderer>();
        // The trigger child is scaled 40 under a ball of scale 0.1, giving a touch box of side 4
        // around the ball.
        g.trigger = Scena.Punto(); g.trigger.SetParent(b.transform); g.trigger.localScale = Vector3.one * 40; g.trigger.gameObject.AddComponent<BoxCollider>();
        g.spawer = Scena.Punto(); g.freccia = Scena.Punto(); g.traiettoria = Scena.Punto(); g.traiettoria.gameObject.SetActive(false);
        g.particelleVittoria = g.gameObject.AddComponent<ParticleSystem>(); g.scrittaPunti = g.gameObject.AddComponent<TextMesh>();
        g.applauso = Scena.Clip("applauso"); g.buca = Scena.Punto(); g.posizioniBuche = new[] { g.buca, Scena.Punto(new Vector3(-2, 0, 4)) };
        var t = b.AddComponent<Touchable>(); t.onPress.AddListener(g.OnPress); t.onKeep.AddListener(g.OnKeep); t.onRelease.AddListener(g.Lancia);
        b.transform.position = new Vector3(1, 0, 1); r.velocity = Vector3.right;
        Host.Step();
        Scena.Tocca(0, b.transform.position); Host.Step();
        Assert.True(b.transform.position == Vector3.zero && r.velocity == Vector3.zero && g.freccia.gameObject.activeSelf);
        // A 2-unit drag toward −z gives power 6.2 and arrow length 3.4, and the trajectory must
        // point the other way, toward +z.
        Scena.Tocca(0, new Vector3(0, 0, -2)); Host.Step();
        Assert.True(g.traiettoria.gameObject.activeSelf);
        Assert.Equal(6.2f, g.potenza, 3);
        Assert.Equal(3.4f, g.freccia.localScale.z, 3);
        Scena.Vicino(Vector3.forward, g.traiettoria.forward);
        Host.Lift(0); Host.Step(2);
        // The launch velocity is expected to be twice the power, 12.4, along +z.
        Scena.Vicino(new Vector3(0, 0, 12.4f), r.velocity);
        Assert.True(!g.freccia.gameObject.activeSelf && !g.traiettoria.gameObject.activeSelf);
        g.TriggerBuca("Player");
        Assert.Equal("applauso", Scena.Suona());
        Assert.True(g.particelleVittoria.isPlaying && g.scrittaPunti.text == "1");
        // With two hole positions, scoring moves the hole to the second one, (−2, 0, 4).
        Assert.Equal(new Vector3(-2, 0, 4), g.buca.position);
        Assert.True(b.transform.position == Vector3.zero && r.velocity == Vector3.zero);
        Scena.Tocca(0, Vector3.zero); Host.Step();
        Scena.Tocca(0, new Vector3(2.7f, 0, -4.5f)); Host.Step(); // long drag: capped; released off the ball: no shot
        // The drag is sqrt(2.7² + 4.5²) ≈ 5.25 long. Power is expected to be capped at 8 and the
        // arrow at 7.
        Assert.True(g.potenza == 8 && g.freccia.localScale.z == 7);
        Host.Lift(0); Host.Step(2);
        Assert.Equal(Vector3.zero, r.velocity);
    }
}
