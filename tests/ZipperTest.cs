/*
 * Tests a zipper game. A pull handle is dragged from the closed point at y 3 down past limiteGiu
 * at -2. During the drag a zip sound plays with rising pitch, the zip animation scrubs and the
 * device vibrates. Finishing scores a point and slides a new zipper in. Make builds every
 * transform under one container and adds two one-second animations. It also adds a 0.05 s clip on
 * altoparlante and a 0.5 s clip on altoparlante2, and links the handle's Touchable to ToccaPull,
 * MuoviPull and LasciaPull.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZipperTest
{
    static Transform T(Transform p, float y, float z = 0) { var t = Scena.Punto(); t.SetParent(p); t.localPosition = new Vector3(0, y, z); return t; }
    static Animation Anim(Zipper z) { var a = z.gameObject.AddComponent<Animation>(); a.AddClip(new AnimationClip { length = 1 }, "Animazione_Zip"); return a; }
    static AudioSource Src(Zipper z, float s) { var a = z.gameObject.AddComponent<AudioSource>(); a.clip = Scena.Clip("zip", s); return a; }

    static Zipper Make()
    {
        Scena.Nuova();
        var z = Scena.Oggetto<Zipper>("Zipper");
        var c = z.container = Scena.Punto();
        z.pirulinoChiuso = T(c, 3); z.pirulinoAperto = T(c, -3); z.limiteGiu = T(c, -2);
        var p = z.pirulino = T(c, 3);
        z.catena = T(p, 0); z.fineCatena = T(z.catena, 0, 1); z.catenaSu = T(p, 0.5f); z.catenaGiu = T(p, -0.5f);
        z.myAnimation = Anim(z); z.myAnimation2 = Anim(z);
        z.altoparlante = Src(z, 0.05f); z.altoparlante2 = Src(z, 0.5f);
        z.scrittaPunti = Scena.Oggetto<TextMesh>("punti");
        z.materiale = new Material((Shader)null);
        z.colori = new[] { new Color(1, 0, 0), new Color(0, 0, 1) };
        z.sogliaRumore = 0.2f;
        p.gameObject.AddComponent<BoxCollider>();
        var t = p.gameObject.AddComponent<Touchable>();
        t.onPress.AddListener(z.ToccaPull); t.onKeep.AddListener(z.MuoviPull); t.onRelease.AddListener(z.LasciaPull);
        Host.StepSeconds(1);
        return z;
    }

    static float Y(Zipper z) => z.pirulino.position.y;

    [Fact]
    public void Zipper()
    {
        var z = Make();
        Assert.True(z.container.position.y == 0 && z.scrittaPunti.text == "1");
        Assert.Contains(z.materiale.GetColor("_Color"), z.colori);
        var pitch = new List<float>();
        float y = 2.8f;
        Scena.Tocca(0, 0, y); Host.Step();
        // The finger moves down 0.3 each frame until the handle is below -1.9. Each new drag pitch
        // is recorded and must be higher than the one before.
        while (Y(z) > -1.9f)
        {
            Scena.Tocca(0, 0, y -= 0.3f); Host.Step();
            if (z.altoparlante.isPlaying && !pitch.Contains(z.altoparlante.pitch)) pitch.Add(z.altoparlante.pitch);
            // At the frame where the finger passes y 0, the midpoint between 3 and -3, the
            // animation time should be between 0.3 and 0.4.
            if (y < 0 && y > -0.3f) Assert.InRange(z.myAnimation["Animazione_Zip"].time, 0.3f, 0.4f); // half open
        }
        Assert.True(pitch.Count > 2);
        for (int i = 1; i < pitch.Count; i++) Assert.True(pitch[i] > pitch[i - 1]);
        Scena.Tocca(0, 0, y - 0.3f); Host.Step(2); Host.Lift(0);
        Assert.True(z.altoparlante2.isPlaying);
        var v = Host.Vibrations;
        // Every vibration is 7 except the last, which is 13 and marks the finished pull.
        Assert.Equal(13, v[^1]);
        Assert.All(v.GetRange(0, v.Count - 1), m => Assert.Equal(7, m));
        Host.StepSeconds(0.7f);
        Assert.Equal("2", z.scrittaPunti.text);
        // After 0.7 seconds the score reads 2 and the handle is above 5. It then slides to 3 with
        // the animation reset to 0.1.
        Assert.True(Y(z) > 5); // reset, sliding in with the new one
        Host.StepSeconds(1);
        Assert.Equal(3f, Y(z), 2);
        Assert.Equal(0.1f, z.myAnimation["Animazione_Zip"].time, 3);
    }

    [Fact]
    public void AFlickGlidesAndPullingBackUpRestartsThePitch()
    {
        var z = Make();
        Scena.Tocca(0, 0, 2.8f); Host.Step();
        for (int i = 1; i <= 6; i++) { Scena.Tocca(0, 0, 2.8f - i * 0.3f); Host.Step(); }
        Assert.True(z.altoparlante.pitch > 1.1f);
        // The grab starts at 2.8 with the handle at 3, so the handle keeps a 0.2 offset: a finger
        // at 1.9 puts it at 2.1.
        for (int i = 1; i <= 3; i++) { Scena.Tocca(0, 0, 1 + i * 0.3f); Host.Step(); }
        Assert.Equal(2.1f, Y(z), 2); // pulled back up
        Host.Step(5);
        // The pitch was above 1.1, and it falls back to 1 to 1.08 once the pull goes up.
        Assert.InRange(z.altoparlante.pitch, 1f, 1.08f);
        Scena.Tocca(0, 0, 1.3f); Host.Lift(0); Host.Step(); // flick down
        float y = Y(z);
        Host.Step(30);
        // The last move covers 0.6 in one frame before the lift. Over the next 30 frames the
        // handle glides 1.3 to 2.2 further, then stays put.
        Assert.InRange(Y(z), y - 2.2f, y - 1.3f);
        y = Y(z); Host.Step(30);
        Assert.Equal(y, Y(z)); // and stops
    }
}
