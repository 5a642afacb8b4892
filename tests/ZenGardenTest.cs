/*
 * Drives a sand-garden component with scripted touches. Strokes leave trail objects in the sand,
 * touches on the rake draw nothing, and a button on layer 10 runs a wave that sweeps the garden
 * and fades the stones. P makes a point, optionally on a physics layer with a 2D collider, and Sr
 * adds a transparent sprite. Make puts the rake at (3, -5) on layer 9 and a collider at (3, 5) on
 * layer 10, which only the wave-button mask covers. It also adds a wave sprite that moves between
 * y -12 and 0, two stones, two finger markers, linear curves and one-second times.
 */
using UnityEngine;
using Xunit;

public class ZenGardenTest
{
    static Transform P(float x, float y, int layer = 0)
    {
        var t = Scena.Punto(new Vector3(x, y, 0));
        if (layer > 0) { t.gameObject.layer = layer; t.gameObject.AddComponent<BoxCollider2D>(); }
        return t;
    }
    static SpriteRenderer Sr(float y) { var s = P(0, y).gameObject.AddComponent<SpriteRenderer>(); s.color = new Color(1, 1, 1, 0); return s; }

    static ZenGarden Make()
    {
        Scena.Nuova();
        var z = Scena.Oggetto<ZenGarden>("ZenGarden");
        z.rastrello = P(3, -5, 9); P(3, 5, 10);
        z.layerMaskRastrello = (1 << 9) | (1 << 10); z.layerMaskBottoneCancellaOnda = 1 << 10;
        z.struttura = P(0, 0); z.onda = Sr(-12); z.ondaTrans = z.onda.transform;
        z.ondaAlto = P(0, 0); z.ondaBasso = P(0, -12);
        z.sassi = new[] { Sr(0), Sr(0) }; z.ditaObj = new[] { P(0, 0), P(0, 0) };
        z.ondaEntra = z.ondaEsci = Scena.Lineare();
        z.tempoOndaEntra = z.tempoOndaEsci = z.tempoSu = 1;
        z.prefabScia = P(0, 50).gameObject; z.prefabScia.tag = "ScieSabbiose"; z.prefabScia.AddComponent<TrailRenderer>();
        z.suonoSabbia = Scena.Clip("sabbia", 5); z.suonoOnda = Scena.Clip("onda", 5);
        Host.Step();
        return z;
    }

    [Fact]
    public void ZenGarden()
    {
        var z = Make();
        Scena.Tocca(0, 0, 0); Host.Step();
        Scena.Tocca(0, 1, 1); Host.Step(5);
        Assert.Equal("sabbia", Scena.Suona());
        var d = z.ditaObj[0].position;
        Scena.Vicino(new Vector3(1, 1, d.z), d);
        // While the finger is down, the trail is a child of the finger marker at local zero.
        Assert.Equal(Vector3.zero, z.ditaObj[0].GetChild(0).localPosition); // the trail follows the finger
        Host.Lift(0); Host.Step();
        // On lift the trail moves under the garden, so the marker is left empty and the garden
        // holds one trail.
        Assert.True(z.ditaObj[0].childCount == 0 && z.transform.childCount == 1); // and stays in the sand
        Scena.Tocca(0, -1, -1); Host.Step(); Scena.Tocca(0, -1, -2); Host.Step();
        // The second stroke's trail sits at a lower z than the first finger position, and each
        // stroke is expected to go deeper.
        Assert.True(z.ditaObj[0].GetChild(0).position.z < d.z); // deeper each stroke
        Host.Lift(0); Host.Step();
        Scena.Tocca(0, 3, -5); Host.Step(); Host.Lift(0); Host.Step(); // on the rake: no trail
        // The touch on the rake adds no trail, so only the two strokes are counted.
        Assert.Equal(2, z.transform.childCount + z.ditaObj[0].childCount);
        Scena.Tocca(0, 3, 5); Host.Step(); Host.Lift(0); // the wave button
        Assert.True(Scena.Suona() == "onda" && z.onda.color.a == 1);
        Host.StepSeconds(1);
        // With one-second times, the wave reaches y 0 after one second and the second stone is
        // opaque a second later. After a further 1.1 seconds the wave is back at -12, and the wave
        // and the first stone are transparent.
        Assert.Equal(0f, z.ondaTrans.position.y, 3);
        Host.StepSeconds(1);
        Assert.Equal(1f, z.sassi[1].color.a, 3);
        Host.StepSeconds(1.1f);
        Assert.Equal(-12f, z.ondaTrans.position.y, 3);
        Assert.Equal(0f, z.onda.color.a + z.sassi[0].color.a, 3);
        Scena.Tocca(0, 0, 0); Host.Step(); Scena.Tocca(1, 1, 0); Host.Step();
        Host.Lift(0); Host.Step(); Host.Lift(1); Host.Step(); // the first finger lifts first
        // Two overlapping strokes bring the garden to four trails. The second finger's marker is
        // empty after it lifts after the first.
        Assert.True(z.ditaObj[1].childCount == 0 && z.transform.childCount == 4);
    }

    [Fact]
    public void SandSoundAtMostEveryTwoSecondsAndKeyBIgnoredMidWave()
    {
        var z = Make();
        Scena.Tocca(0, 0, 0); Host.Step();
        // 150 frames of strokes follow a sine path. The sand sound is stopped at frame 2, no new
        // sound has started by frame 110, and by frame 150 sabbia plays again.
        for (int i = 1; i <= 150; i++)
        {
            Scena.Tocca(0, Mathf.Sin(i * 0.1f), 0); Host.Step();
            if (i == 2) Scena.Suoni.canali[0].Stop();
            if (i == 110) Assert.Null(Scena.Suona());
        }
        Assert.Equal("sabbia", Scena.Suona());
        // Key B after the lift starts the wave. A second B one second in is ignored, and after 2.5
        // more seconds B starts a new wave.
        Host.Lift(0); Host.PressKey(KeyCode.B); Host.Step();
        Assert.Equal("onda", Scena.Suona()); Scena.Suoni.canali[0].Stop();
        Host.StepSeconds(1); Host.PressKey(KeyCode.B); Host.Step();
        Assert.Null(Scena.Suona());
        Host.StepSeconds(2.5f); Host.PressKey(KeyCode.B); Host.Step();
        Assert.Equal("onda", Scena.Suona());
    }
}
