/*
 * Checks xylophone bars that play their clip at their own pitch, start a particle burst and
 * vibrate when a finger lands on them. Barra places a bar at a given x with a 2D collider, a clip
 * named after x and a hidden particle object.
 */
using UnityEngine;
using Xunit;

public class XylophoneTest
{
    static BottoneXilofono Barra(float x, float pitch)
    {
        var b = Scena.Oggetto<BottoneXilofono>("barra", new Vector3(x, 0, 0));
        b.myCollider = b.gameObject.AddComponent<BoxCollider2D>();
        b.pitch = pitch; b.suono = Scena.Clip("xilo" + x);
        b.particella = new GameObject("p"); b.particella.AddComponent<ParticleSystem>(); b.particella.SetActive(false);
        return b;
    }

    [Fact]
    public void Xylophone()
    {
        Scena.Nuova();
        var a = Barra(-1, 1); var b = Barra(1, 1.5f);
        Host.Step();
        // A touch at (-1, 0.2) on bar a should start its particles at that point with z -2 and
        // play xilo-1 on channels 0 and 1.
        Scena.Tocca(0, -1, 0.2f); Host.Step(3);
        Assert.True(a.particella.activeSelf && a.particella.GetComponent<ParticleSystem>().isPlaying);
        Scena.Vicino(new Vector3(-1, 0.2f, -2), a.particella.transform.position);
        Assert.True(Scena.Suona(0) == "xilo-1" && Scena.Suona(1) == "xilo-1");
        Assert.Equal(new long[] { 9 }, Host.Vibrations); // once while held
        Scena.Tocca(0, 1, 0); Host.Step(2);
        // Bar b's clip goes to channel 1 at b's pitch of 1.5.
        Assert.True(Scena.Suona(0) == "xilo1" && Scena.Suoni.canali[1].pitch == 1.5f);
        Scena.Tocca(0, -1, 0); Host.Step(); // left and came back
        Host.Lift(0); Host.Step(); Scena.Tocca(0, -1, 0); Host.Step(); // lifted and came back
        // Coming back to a after leaving it, and touching again after a lift, each count as a new
        // hit, which makes four vibrations.
        Assert.Equal(4, Host.Vibrations.Count);
        Scena.Tocca(1, 1, 0); Host.Step(); Host.Lift(0); Host.Lift(1); Host.Step();
        // With two fingers down at once, no bar plays or vibrates.
        Scena.Tocca(0, 1, 0); Scena.Tocca(1, -1, 0); Host.Step(2); // two fingers: silent
        Assert.Equal(4, Host.Vibrations.Count);
    }
}
