/*
 * Sets up a Pinball table and checks the launch on start, and the flippers driven by touches on
 * the right and left of the screen. It also checks bumper and target scoring, the penalty and
 * respawn when the ball drops below the death line, and the camera shake from Tilt.
 */
using UnityEngine;
using Xunit;

public class PinballTest
{
    [Fact]
    public void Pinball()
    {
        Scena.Nuova();
        var p = Scena.Oggetto<Pinball>("Pinball");
        p.scrittaPunti = p.gameObject.AddComponent<TextMesh>(); p.particelle = p.gameObject.AddComponent<ParticleSystem>();
        p.braccioSx = new GameObject().AddComponent<HingeJoint2D>(); p.braccioDx = new GameObject().AddComponent<HingeJoint2D>();
        p.potenzaAlzata = 500; p.potenzaRitorno = 200;
        var b = new GameObject("palla"); p.pallina = b.transform; b.AddComponent<TrailRenderer>(); b.AddComponent<CircleCollider2D>();
        var rb = p.pallinaRigid = b.AddComponent<Rigidbody2D>(); rb.gravityScale = 0;
        p.spawner = Scena.Punto(new Vector3(2, -3)); p.lineaMorte = Scena.Punto(new Vector3(0, -4.5f)); p.telecamera = Scena.Cam.transform;
        p.obiettivo = Scena.Punto(); p.obiettivo.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        p.obiettivo.gameObject.AddComponent<Pinball_Obiettivo>().scriptPinball = p;
        p.posizioniObiettivo = new[] { Scena.Punto(new Vector3(-2, 3)), Scena.Punto(new Vector3(-2, 1)) };
        p.suonoBumper = Scena.Clip("bumper"); p.suonoMorte = Scena.Clip("morte");
        var bu = Scena.Oggetto<Pinball_Bumper>("bumper", new Vector3(0, -2)); bu.pinballScript = p;
        bu.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        Host.Step();
        // On start the ball must launch upward at 25 to 30, with a sideways speed of exactly ±1.
        Assert.True(rb.velocity.y >= 25 && rb.velocity.y <= 30 && Mathf.Abs(rb.velocity.x) == 1);
        float Sx() => p.braccioSx.motor.motorSpeed; float Dx() => p.braccioDx.motor.motorSpeed;
        // A touch at screen x 900 must raise the right flipper (motor −500) while the left one
        // stays at its return speed of 200.
        Host.Touch(0, new Vector2(900, 500)); Host.Step();
        Assert.True(Dx() == -500 && Sx() == 200);
        Host.Lift(0); Host.Step();
        Assert.Equal(-200, Dx());
        Host.Touch(1, new Vector2(100, 500)); Host.Step();
        Assert.True(Sx() == 500 && Dx() == -200);
        Host.Lift(1); Host.Step();
        Assert.Equal(200, Sx());
        rb.velocity = Vector2.zero; b.transform.position = bu.transform.position; Host.Step();
        // The bumper adds 5 points and must be scaled up past 1.4.
        Assert.True(p.punteggio == 5 && bu.transform.localScale.x > 1.4f);
        Assert.Equal("bumper", Scena.Suona(1));
        b.transform.position = p.obiettivo.position; Host.Step();
        // The target adds 10, taking the score from 5 to 15.
        Assert.Equal("15", p.scrittaPunti.text);
        Assert.Equal(p.posizioniObiettivo[0].position, p.obiettivo.position); // two spots: it always moves
        Assert.True(p.particelle.isPlaying);
        b.transform.position = new Vector3(0, -5); Host.Step();
        // A first drop below the line takes 10 off (15 to 5). A second leaves 0, plays the death
        // sound and puts the ball back at the spawner.
        Assert.Equal(5, p.punteggio);
        b.transform.position = new Vector3(0, -5); Host.Step();
        Assert.True(p.scrittaPunti.text == "0" && Scena.Suona(2) == "morte" && b.transform.position == p.spawner.position);
        p.Tilt(); Host.Step();
        Assert.True(Scena.Cam.transform.position.x != 0);
        // Twenty frames after Tilt, the camera must be back at (0, 0, −10).
        Host.Step(20);
        Assert.Equal(new Vector3(0, 0, -10), Scena.Cam.transform.position);
    }
}
