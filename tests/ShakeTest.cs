/*
 * Tests the components that react to the accelerometer: a cup-and-ball game, a magic answer ball
 * and ShakeTrigger. Scossa is the shake every test uses: a z reading of -4 for the given number of
 * frames, then one frame back at the resting -1. Each test sets the resting reading and steps once
 * before shaking, so the shake is measured against that rest.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class ShakeTest
{
    static void Scossa(int frame = 1)
    {
        Host.Acceleration = new Vector3(0, 0, -4); Host.Step(frame);
        Host.Acceleration = new Vector3(0, 0, -1); Host.Step();
    }


    [Fact]
    public void CupAndBall()
    {
        Scena.Nuova();
        Host.Acceleration = new Vector3(0, 0, -1);
        // The cup starts at (3, 0), matching posizioni[0]; its trigger collider is where scoring
        // is tested.
        var g = Scena.Oggetto<GestoreCestinismo>("bicchiere", new Vector3(3, 0));
        g.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        g.bicchiere = g.transform;
        g.posizioni = new[] { Scena.Punto(3, 0), Scena.Punto(-3, 2) };
        g.posPallinaIniziale = Scena.Punto(0, -4);
        g.scritta = Scena.Oggetto<TextMesh>("punti");
        g.suonoVittoria = Scena.Clip("vittoria");
        g.potenzaShake = 5;
        var palla = Scena.Oggetto<SphereCollider>("palla", new Vector3(0, -4)).gameObject;
        // Only the Player tag is expected to score, and the stone lacks it.
        palla.tag = "Player";
        g.pallina = palla.transform;
        var rb = palla.AddComponent<Rigidbody>();
        rb.useGravity = false;
        var sasso = Scena.Oggetto<SphereCollider>("sasso", new Vector3(0, 4)).gameObject.AddComponent<Rigidbody>();
        sasso.useGravity = false;
        Host.Step();
        Scossa();
        Assert.Equal(new long[] { 3 }, Host.Vibrations);
        // The ball is expected to leave at potenzaShake speed, 5, with no z component.
        Assert.Equal(5f, rb.velocity.magnitude, 3);
        Assert.Equal(0f, rb.velocity.z);

        sasso.position = new Vector3(3, 0);                // not the ball: no score
        Host.Step();
        Assert.Equal(0, g.buche);
        rb.position = new Vector3(3, 0);
        Host.Step();
        rb.position = new Vector3(0, -4); Host.Step();
        // Leaving and re-entering before the cup moves is expected to score once, so the text
        // reads 1.
        rb.position = new Vector3(3, 0); Host.Step();      // out and in again before the cup moves
        Assert.Equal("1", g.scritta.text);
        Assert.Equal("vittoria", Scena.Suona(1));
        Host.StepSeconds(0.5f);
        // Half a second after scoring, the cup is expected at posizioni[1], the ball back at
        // posPallinaIniziale and its velocity cleared.
        Assert.Equal(new Vector3(-3, 2), g.bicchiere.position);
        Assert.Equal(new Vector3(0, -4), palla.transform.position);
        Assert.Equal(Vector3.zero, rb.velocity);
        rb.position = new Vector3(-3, 2);
        Host.StepSeconds(0.6f);
        // A second score brings the cup back to posizioni[0], and buche counts both scores.
        Assert.Equal(2, g.buche);
        Assert.Equal(new Vector3(3, 0), g.bicchiere.position);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MagicBall()
    {
        Scena.Nuova();
        Host.Acceleration = new Vector3(0, 0, -1);
        var m = Scena.Oggetto<MagicBall>("palla");
        m.risposte = new[] { "Si", "No", "Forse" };
        m.scrittaRisposta = Scena.Oggetto<TextMesh>("risposta");
        m.suonoCassa = Scena.Oggetto<AudioSource>("cassa");
        m.telecamera = Scena.Punto(0, 0);
        m.suonoAppari = Scena.Clip("appari", 5);
        m.scrittaTutorial = new GameObject("tutorial");
        m.pernoDelPerno = Scena.Punto(0, 0);
        var copri = m.spriteRisposta = Scena.Oggetto<SpriteRenderer>("copri");
        Host.Step();
        // Three shaken frames give three vibrations of 8 and a camera offset no longer than 0.15.
        Scossa(3);
        Assert.NotEqual(Vector3.zero, m.telecamera.localPosition);
        Assert.InRange(m.telecamera.localPosition.magnitude, 0, 0.15f);
        Assert.False(m.scrittaTutorial.activeSelf);
        Assert.Equal(new long[] { 8, 8, 8 }, Host.Vibrations);
        Host.StepSeconds(0.3f);
        // The cover sprite is still opaque at 0.3 s; by 1.5 s its alpha is below 0, the camera is
        // back at the origin and an answer from risposte shows.
        Assert.Equal(1f, copri.color.a);
        Host.StepSeconds(1.2f);
        Assert.Equal(Vector3.zero, m.telecamera.position);
        Assert.True(copri.color.a < 0 && m.rispostaRivelata);
        Assert.Contains(m.scrittaRisposta.text, m.risposte);
        Assert.Equal("appari", Scena.Suona());
        Scossa();
        Host.StepSeconds(0.3f);
        // Shaking after a reveal is expected to raise the cover above full alpha and hide the
        // answer again.
        Assert.True(copri.color.a > 1 && !m.rispostaRivelata);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ShakeTrigger()
    {
        Scena.Nuova();
        Host.Acceleration = new Vector3(0, 0, -1);
        var s = Scena.Oggetto<ShakeTrigger>("st");
        int scosse = 0, fine = 0;
        (s.callbackShake = new UnityEvent()).AddListener(() => scosse++);
        (s.callbackFineShake = new UnityEvent()).AddListener(() => fine++);
        Host.Step();
        Scossa(3);
        // One shake callback per shaken frame: three frames give three.
        Assert.Equal(3, scosse);
        // With the time scale at zero, the end callback is still expected between 0.65 and 0.75 s
        // after the shake.
        Time.timeScale = 0;
        Host.StepSeconds(0.65f);
        Assert.Equal(0, fine);
        Host.StepSeconds(0.1f);
        Assert.Equal(1, fine);
        Host.StepSeconds(1);
        // Further time brings no more callbacks of either kind.
        Assert.Equal((3, 1), (scosse, fine));
    }

    [Fact]
    public void ShakeNeedsAJoltOverTheThreshold()
    {
        Scena.Nuova();
        Host.Acceleration = new Vector3(0, 0, -1);
        var s = Scena.Oggetto<ShakeTrigger>("st");
        int scosse = 0;
        (s.callbackShake = new UnityEvent()).AddListener(() => scosse++);
        s.callbackFineShake = new UnityEvent();
        Host.Step();
        // Each step changes y by only 1/120, a drift with no jolt.
        for (int i = 1; i <= 120; i++) { Host.Acceleration = new Vector3(0, -i / 120f, -1); Host.Step(); }   // a slow tilt
        // Against the previous (0, -1, -1), this reading moves by 1.8 on x alone, though its own
        // length is about 2.29.
        Host.Acceleration = new Vector3(1.8f, -1, -1); Host.Step();                                       // 1.8 g: under 2
        Assert.Equal(0, scosse);
    }
}
