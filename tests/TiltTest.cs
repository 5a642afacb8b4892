/*
 * Tests the components driven by accelerometer, compass and gyro: balls pushed by tilt, gravity
 * set from the reading, a wheel spun by tilt with sprite fades on tap, and a camera pivot. Each
 * test starts a fresh scene and sets Host's readings before stepping, so every asserted value
 * comes from known inputs. Palle and Gyro build the shared setups, and the balls' own gravity is
 * switched off so that only the component moves them.
 */
using UnityEngine;
using Xunit;

public class TiltTest
{
    /// <summary>
    /// Piatto is the device lying flat at 1 g; Scossa is the -4 z jolt used as a shake.
    /// </summary>
    static readonly Vector3 Piatto = new Vector3(0, 0, -1), Scossa = new Vector3(0, 0, -4);

    static Rigidbody2D[] Palle(bool soloX)
    {
        Scena.Nuova();
        var a = Scena.Oggetto<Accelerometro>("acc");
        a.xAxisOnly = soloX;
        a.palle = new[] { new GameObject("p0"), new GameObject("p1") };
        var r = System.Array.ConvertAll(a.palle, p => p.AddComponent<Rigidbody2D>());
        foreach (var b in r) b.gravityScale = 0;
        return r;
    }

    [Fact]
    public void TiltBalls()
    {
        var r = Palle(true);
        Host.Acceleration = Piatto;
        Host.Step(40);
        // Forty flat steps leave the balls asleep.
        Assert.True(r[0].IsSleeping());
        Host.Acceleration = new Vector3(0.5f, 0.3f, -0.8f);
        Host.Step();
        // Both tilt tests expect 70/60 times the in-plane reading per step: x 0.5 gives 35/60, and
        // 0.1 and -0.3 give 7/60 and -21/60. With xAxisOnly, the y reading of 0.3 gives no y push.
        Assert.Equal(35f / 60, r[0].velocity.x, 4);
        Assert.Equal(0f, r[1].velocity.y);
        Assert.False(r[0].IsSleeping());
        foreach (var b in r) b.velocity = Vector2.zero;
        Host.Acceleration = Scossa; Host.Step();
        Host.Acceleration = Piatto; Host.Step();
        Assert.Equal(new long[] { 3 }, Host.Vibrations);
        // A shake sets each ball to speed 100 in different directions, with one vibration of 3.
        Assert.Equal(100f, r[0].velocity.magnitude, 3);
        Assert.Equal(100f, r[1].velocity.magnitude, 3);
        Assert.NotEqual(r[0].velocity, r[1].velocity);
    }

    [Fact]
    public void TiltBallsDeadZoneAndBothAxes()
    {
        var r = Palle(false);
        Host.Acceleration = new Vector3(0.1f, 0.15f, -0.98f);   // in-plane 0.18: no push
        Host.Step(10);
        Assert.Equal(Vector2.zero, r[0].velocity);
        // Here the in-plane length is about 0.32, past the dead zone, and both axes push.
        Host.Acceleration = new Vector3(0.1f, -0.3f, -0.95f);
        Host.Step();
        Scena.Vicino(new Vector2(7, -21) / 60, r[0].velocity);
        Assert.Empty(Host.Vibrations);
    }

    [Fact]
    public void TiltGravity()
    {
        Scena.Nuova();
        Scena.Oggetto<GravitySetter>("gs").vettoreGravita = new Vector3(0, -20, 0);
        Host.Step();
        // GravitySetter sets 3D gravity to vettoreGravita.
        Scena.Vicino(new Vector3(0, -20, 0), Physics.gravity);
        Scena.Oggetto<AccelerometroGravita>("ag").modificatoreGravita = 10;
        Scena.Oggetto<GestoreBamboo>("gb").gravita = 10;
        Host.Acceleration = new Vector3(0.5f, -0.8f, -0.3f);
        Host.Step();
        // With modificatoreGravita 10, 3D gravity is expected at 10 times the reading's x and y
        // with z 0, and GestoreBamboo's 2D gravity at (5, -9.5).
        Scena.Vicino(new Vector3(5, -8, 0), Physics.gravity);
        Scena.Vicino(new Vector2(5, -9.5f), Physics2D.gravity);
        Host.Acceleration = new Vector3(0.05f, -0.08f, -1);
        Host.Step();
        // A nearly flat reading leaves 2D gravity where it was.
        Scena.Vicino(new Vector2(5, -9.5f), Physics2D.gravity);

        var canna = Scena.Oggetto<CannaBamboo>("canna");
        canna.sogliaRumore = 2; canna.suono = Scena.Clip("clack");
        canna.gameObject.AddComponent<BoxCollider2D>();
        var colpo = Scena.Oggetto<BoxCollider2D>("colpo", new Vector3(0, 1.3f)).gameObject.AddComponent<Rigidbody2D>();
        colpo.gravityScale = 0; colpo.velocity = new Vector2(0, -1.5f);
        Host.Step(20);
        Assert.Null(Scena.Suona());                        // slower than sogliaRumore
        // The box is reset and dropped at speed 3, over sogliaRumore, which is expected to play at
        // 0.6 volume, as Rumore3D did at the same speed.
        colpo.transform.position = new Vector3(0, 1.3f); colpo.velocity = new Vector2(0, -3);
        Host.Step(10);
        Assert.Equal("clack", Scena.Suona());
        Assert.Equal(0.6f, Scena.Suoni.canali[0].volume, 4);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TiltSpin()
    {
        Scena.Nuova();
        var v = Scena.Oggetto<AccelerometroValore>("av");
        var ruota = v.rotazioneScript = Scena.Oggetto<Rotazione>("ruota");
        v.velocitaLerp = 10; v.startVelocity = 20; v.velocitaTransizione = 5;
        v.listaSprite = new[] { new Sprite(), new Sprite() };
        SpriteRenderer f = v.forward = Scena.Oggetto<SpriteRenderer>("f"), b = v.backward = Scena.Oggetto<SpriteRenderer>("b");
        Host.Acceleration = new Vector3(0.5f, 0, -0.8f);
        Host.Step(60);
        // A tilt of 0.5 on x with startVelocity 20 is expected to settle ruota's velocita at 25.
        Assert.Equal(25f, ruota.velocita, 4);
        Assert.InRange(ruota.transform.eulerAngles.z, 24f, 26f);

        void Tap() { Host.Touch(0, new Vector2(500, 500)); Host.Step(); Host.Lift(0); Host.Step(); }
        Tap(); Tap();                                      // the second lands during the fade
        while (f.gameObject.activeSelf) Host.Step();
        Host.Step();
        // After the fade, the indices advance to (1, 0) and the back renderer shows sprite 1.
        Assert.Equal((1, 0), (v.indiceSprite, v.indiceSpriteSuccessivo));
        Assert.Same(v.listaSprite[1], b.sprite);
        Tap();                                             // within 1 s of the fade's end
        // A tap within a second of the fade's end leaves f hidden.
        Assert.False(f.gameObject.activeSelf);
        Host.StepSeconds(1);
        Tap();
        while (b.gameObject.activeSelf) Host.Step();
        // The next fade swaps the indices back to (0, 1), with f showing sprite 0 nearly opaque.
        Assert.Equal((0, 1), (v.indiceSprite, v.indiceSpriteSuccessivo));
        Assert.Same(v.listaSprite[0], f.sprite);
        Assert.True(f.color.a > 0.9f);
    }

    static (Transform perno, Transform cam) Gyro()
    {
        var g = Scena.Oggetto<CameraGyroController>("gyro");
        g.pernoCamera = new GameObject("perno").transform;
        g.telecameraTrans = new GameObject("cam").transform;
        // The camera is parented to the pivot, so its local z angle is checked apart from the
        // pivot's tilt.
        g.telecameraTrans.SetParent(g.pernoCamera);
        return (g.pernoCamera, g.telecameraTrans);
    }

    [Fact]
    public void GyroCamera()
    {
        Scena.Nuova(false);
        var (perno, cam) = Gyro();
        Host.Acceleration = new Vector3(0.2f, -0.5f, -0.8f);
        Host.Step(2);
        // Two steps in, the pivot's x angle is expected at 72.
        Assert.Equal(72f, perno.eulerAngles.x, 2);
        Host.StepSeconds(3);
        // The expected forward takes the reading (0.2, -0.5, -0.8), drops x and swaps y and z.
        Vector3 d = new Vector3(0, -0.8f, -0.5f).normalized;
        Scena.Vicino(d, perno.forward);
        // 342 is a roll of -18 degrees.
        Assert.Equal(342f, cam.localEulerAngles.z, 1);

        Scena.Nuova(false);
        Host.SupportsGyroscope = true;
        (perno, cam) = Gyro();
        Host.CompassHeading = 100;
        Host.StepSeconds(0.5f);
        Host.CompassHeading = 200;                         // a jump over 45 degrees restarts the wait
        Host.StepSeconds(0.5f);
        Host.CompassHeading = 230;
        Host.StepSeconds(0.8f);
        // 1.3 s after the jump to 200 the pivot has not turned, since 230 is within 45 of 200 and
        // the wait runs on; by 1.7 s the yaw is 230.
        Assert.Equal(0f, perno.eulerAngles.y);
        Host.StepSeconds(0.4f);
        Assert.Equal(230f, perno.eulerAngles.y, 2);
        Host.GyroRate = new Vector3(0, -1, 0);
        Host.Step(30);
        // Thirty steps at a y rate of -1 add 30 degrees of yaw: 230 to 260.
        Assert.Equal(260f, perno.eulerAngles.y, 1);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void GyroWithoutCompassTurnsAtOnce()
    {
        Scena.Nuova(false);
        Host.SupportsGyroscope = true;
        Host.Acceleration = new Vector3(0, 0, -0.5f);
        var (perno, _) = Gyro();
        Object.FindObjectOfType<CameraGyroController>().useCompass = false;
        Host.Step(2);
        // Without the compass the pivot turns within the first steps; a reading of -0.5 straight
        // down z gives 45.
        Assert.Equal(45f, perno.eulerAngles.x, 2);
        Host.GyroRate = new Vector3(-1, 0, 0);
        Host.Step(10);
        // Ten steps at an x rate of -1 add 10 degrees: 45 to 55.
        Assert.Equal(55f, perno.eulerAngles.x, 2);
    }
}
