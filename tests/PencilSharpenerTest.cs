/*
 * Turns a Matita pencil in its sharpener by dragging a finger around a circle. Turns before
 * insertion, backward turns and big jumps are ignored. Clockwise turns shrink the handle, rotate
 * the pencil, move the camera, play sounds and particles and vibrate. Reaching maxGirata raises
 * the score and pulls the pencil out, reset, then puts it back in with the camera returned.
 */
using UnityEngine;
using Xunit;

public class PencilSharpenerTest
{
    // The finger on a circle around the centre, a degrees clockwise from the top.
    static void Dito(float a) { Scena.Tocca(0, new Vector3(Mathf.Sin(a * Mathf.Deg2Rad), Mathf.Cos(a * Mathf.Deg2Rad)) * 1.5f); Host.Step(); }

    [Fact]
    public void PencilSharpener()
    {
        Scena.Nuova();
        var m = Scena.Oggetto<Matita>("Matita");
        m.manico = Scena.Punto(); m.ombraMatita = Scena.Punto(); m.containerMatita = Scena.Punto(new Vector3(0, 0, -5));
        m.matitaFuoriDalTemperino = Scena.Punto(new Vector3(0, 0, -5)); m.centroAngolo = m.matitaNelTemperino = Scena.Punto();
        m.telecamera = Scena.Cam.transform; m.posCameraInizio = Scena.Punto(new Vector3(0, 0, -10)); m.posCameraFine = Scena.Punto(new Vector3(0, 0, -6));
        m.scrittaPunti = m.gameObject.AddComponent<TextMesh>(); m.particelle = m.gameObject.AddComponent<ParticleSystem>();
        m.suoniTempera = Scena.Clips("tempera", 2); m.curvaInserimento = m.curvaUscita = Scena.Lineare();
        // maxGirata 96 is the total clockwise turn that finishes the pencil, and lunghezza 4 is
        // the handle's starting length.
        m.lunghezza = 4; m.maxGirata = 96; m.modificatoreRotazione = 1; m.velocitaInserimento = 0.5f; m.velocitaUscita = 0.25f;
        var t = Scena.Oggetto<Touchable>("temperino"); t.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        t.onPress.AddListener(m.Tocca); t.onKeep.AddListener(m.Gira);
        Dito(0); Dito(20); Host.Lift(0); // not in yet: ignored
        m.MettiMatita(); Host.StepSeconds(0.6f);
        for (int a = 0; a >= -20; a -= 5) Dito(a); // backwards, then a jump of 40 degrees: ignored
        Dito(20); Host.Lift(0); Host.Step();
        Assert.True(m.girataAttuale == 0 && Host.Vibrations.Count == 0);
        // Turns 48 degrees, half of maxGirata. The pencil then reads 360 − 48 = 312, and the
        // camera has moved halfway from −10 to −6, to −8.
        for (int a = 0; a <= 48; a += 6) Dito(a);
        Host.Step();
        Assert.Equal(2.3f, m.manico.localScale.z, 3);
        Assert.Equal(312, m.containerMatita.eulerAngles.z, 1);
        Assert.Equal(-8, Scena.Cam.transform.position.z, 3);
        Assert.StartsWith("tempera", Scena.Suona());
        Assert.True(m.particelle.isPlaying);
        Assert.Equal(new long[] { 9, 9, 9, 9 }, Host.Vibrations);
        // Continuing past 96 degrees finishes the pencil, so it is no longer inserted.
        for (int a = 54; a <= 102; a += 6) Dito(a);
        Host.Lift(0); Host.Step();
        Assert.False(m.matitaInserita);
        Host.StepSeconds(0.5f);
        // After 0.5 s the score reads 1 and the handle is back at its full length of 4.
        Assert.True(m.scrittaPunti.text == "1" && m.manico.localScale.z == 4);
        Host.StepSeconds(0.8f);
        // After another 0.8 s the pencil must be inserted again, at the centre, with the camera
        // back at its start.
        Assert.True(m.matitaInserita);
        Scena.Vicino(Vector3.zero, m.containerMatita.position);
        Scena.Vicino(new Vector3(0, 0, -10), Scena.Cam.transform.position);
    }
}
