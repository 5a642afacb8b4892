/*
 * Builds a punching bag with three touch zones and checks the hit counter text, sound, particles,
 * vibration and the spin given to its two Rigidbody rods. The centre zone is wired to a press, and
 * the two side zones to a held finger. The counter advances only once tempoTraColpi has passed
 * since the last hit, and a held side finger that stays still adds no further hits until it moves.
 */
using UnityEngine;
using Xunit;

public class PunchingBagTest
{
    [Fact]
    public void PunchingBag()
    {
        Scena.Nuova();
        var s = Scena.Oggetto<SaccoBoxe>("Sacco");
        s.tempoTraColpi = 0.2f; s.suonoPugno = Scena.Clip("pugno"); var n = s.scrittaPugni = s.gameObject.AddComponent<TextMesh>();
        var a = s.asta = new GameObject().AddComponent<Rigidbody>(); s.astaX = new GameObject().AddComponent<Rigidbody>();
        a.useGravity = s.astaX.useGravity = false;
        s.particellaTransform = Scena.Punto(new Vector3(5, 5)); s.particellaTransformSystem = s.gameObject.AddComponent<ParticleSystem>();
        // Each zone is 1.5 wide and 4 tall, so zones at x -1.8, 0 and 1.8 leave gaps of 0.3
        // between them.
        Touchable Zona(float x) { var t = Scena.Oggetto<Touchable>("zona", new Vector3(x, 0)); t.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.5f, 4, 1); return t; }
        Zona(0).onPress.AddListener(s.ColpitoCentro);
        Zona(1.8f).onKeep.AddListener(s.ColpitoDestraSwipe);
        Zona(-1.8f).onKeep.AddListener(s.ColpitoSinistraSwipe);
        Host.Step();
        Scena.Tocca(0, new Vector3(0, 1)); Host.Step(); Host.Lift(0); Host.Step();
        Assert.True(n.text == "1" && s.particellaTransformSystem.isPlaying && Scena.Suona() == "pugno");
        // The particle transform starts at (5, 5) and is expected to jump to the tapped point.
        Scena.Vicino(new Vector3(0, 1), s.particellaTransform.position);
        Assert.Equal(new long[] { 7 }, Host.Vibrations);
        Assert.True(s.astaX.angularVelocity.x > 1 && Mathf.Abs(a.angularVelocity.z) < 1);
        // A second finger is held on the right zone; three steps fall inside tempoTraColpi, ten
        // more pass it.
        Scena.Tocca(1, new Vector3(1.8f, 0)); Host.Step(3);
        Assert.Equal("1", n.text); // too soon after the last hit
        Host.Step(10);
        Assert.Equal("2", n.text);
        Host.Step(20);
        Assert.True(n.text == "2" && a.angularVelocity.z > 1); // the finger has not moved
        Scena.Tocca(1, new Vector3(1.8f, 0.5f)); Host.Step(2);
        Assert.Equal("3", n.text);
        Host.Lift(1); Host.Step(15);
        float z = a.angularVelocity.z;
        // A left swipe is expected to lower the rod's z spin by more than 1 from what the right
        // swipes left it at.
        Scena.Tocca(2, new Vector3(-1.8f, 0)); Host.Step(2);
        Assert.True(n.text == "4" && a.angularVelocity.z < z - 1);
    }
}
