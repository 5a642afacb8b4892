/*
 * Drives a StretchBall with touches on its sphere and checks stretch, face texture, sound volume,
 * the fling on release and the return afterwards. Make wires press, hold and release to
 * EntraTocco, Deforma and EsciTocco; one finger stretches the ball and two squeeze it. The
 * expected stretches are 0.625 times the finger's distance from the centre: 2.4 gives 1.5, 0.6
 * gives 0.375 and (0, 0.96) gives 0.6.
 */
using UnityEngine;
using Xunit;

public class StretchBallTest
{
    static StretchBall Make()
    {
        Scena.Nuova();
        var b = Scena.Oggetto<StretchBall>("StretchBall");
        var c = Scena.Oggetto<SphereCollider>("container").gameObject;
        c.AddComponent<Rigidbody>().useGravity = false;
        b.pallaContainer = b.palla = c.transform; b.centro = Scena.Punto();
        b.meshPalla = c.AddComponent<SkinnedMeshRenderer>(); b.materiale = new Material((Shader)null);
        b.textureDorme = new Texture2D(1, 1, 0, false); b.textureSpaventata = new Texture2D(1, 1, 0, false);
        b.myAudio = b.gameObject.AddComponent<AudioSource>();
        b.distanzaRitorno = 0.5f; b.maxTimerRitorno = 0.5f;
        var t = c.AddComponent<Touchable>();
        t.onPress.AddListener(b.EntraTocco); t.onKeep.AddListener(b.Deforma); t.onRelease.AddListener(b.EsciTocco);
        Host.Step();
        return b;
    }

    static Texture Faccia(StretchBall b) => b.materiale.GetTexture("_MatCap");
    static Vector3 V(StretchBall b) => b.pallaContainer.GetComponent<Rigidbody>().velocity;

    [Fact]
    public void StretchBall()
    {
        var b = Make();
        Scena.Tocca(0, 0.3f, 0); Host.Step();
        Scena.Tocca(0, 2.4f, 0); Host.Step(2);
        Assert.Equal(1.5f, b.allungamento, 3);
        // At stretch 1.5 the blend shape is expected at 60 and the volume at 0.075, that is 40 and
        // 0.05 times the stretch.
        Assert.Equal(60f, b.meshPalla.GetBlendShapeWeight(0), 2);
        Assert.Same(b.textureSpaventata, Faccia(b));
        Assert.Equal(0.075f, b.myAudio.volume, 3);
        Host.Lift(0); Host.Step(2);
        Assert.True(b.isFliyng);
        // Released on the +x side, the ball flies toward -x at 20, not at a speed scaled from 1.5.
        Scena.Vicino(new Vector3(-20, 0, 0), V(b)); // through the centre, capped at maxVelocita
        Host.StepSeconds(0.5f);
        Host.StepSeconds(1);
        Assert.False(b.isFliyng);
        // After the flight the ball is expected 0.4 to 0.5 from the centre, inside
        // distanzaRitorno, with the sleeping face back.
        Assert.InRange(b.pallaContainer.position.magnitude, 0.4f, 0.5f); // eased back inside distanzaRitorno
        Assert.Same(b.textureDorme, Faccia(b));
        Scena.Tocca(0, -0.5f, 0); Scena.Tocca(1, 0.5f, 0); Host.Step(2); // squeeze
        Assert.Equal(0f, b.meshPalla.GetBlendShapeWeight(0));
        // Fingers 0.5 either side squeeze: shape 1 at 12 and the stretch shape at 0.
        Assert.Equal(12f, b.meshPalla.GetBlendShapeWeight(1), 2);
    }

    [Fact]
    public void AShortStretchIsNotFlungAndFlyingIgnoresFingers()
    {
        var b = Make();
        Scena.Tocca(0, 0.3f, 0); Host.Step();
        Scena.Tocca(0, 0.6f, 0); Host.Step(2);
        // At 0.375 the face stays on the sleeping texture and the volume stays 0.
        Assert.True(b.textureDorme == Faccia(b) && b.myAudio.volume == 0); // 0.375: not scared
        Host.Lift(0); Host.Step(2);
        // Released from that short stretch, the ball does not fly.
        Assert.True(!b.isFliyng && V(b) == Vector3.zero);
        Scena.Tocca(0, -0.2f, 0); Scena.Tocca(1, 0.2f, 0); Host.Step(2); Host.Lift(1); Host.Step(); // a small squeeze
        Assert.True(!b.isFliyng && V(b) == Vector3.zero);
        Host.Lift(0); Host.Step();
        Scena.Tocca(0, 0.3f, 0); Host.Step();
        Scena.Tocca(0, 0, 0.96f); Host.Step();
        Host.Lift(0); Host.Step();
        // 0.96 from the centre gives a stretch of 0.6 and a fling of 18, below the 20 cap seen in
        // the first test.
        Assert.Equal(18f, V(b).magnitude, 2); // 30 × 0.6, under the cap
        Scena.Tocca(0, b.pallaContainer.position); Host.Step(2);
        // A touch on the ball in flight is expected to register no finger and no stretch.
        Assert.True(!b.toccoOn_0 && b.allungamento == 0);
        Host.Lift(0); b.distanzaRitorno = 20; Host.StepSeconds(1);
        Assert.False(b.isFliyng); // the timer ended inside the return radius
    }
}
