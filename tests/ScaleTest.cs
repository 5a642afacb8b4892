/*
 * Places a Bilancia at (0, -2) and checks that a touch on it starts its sound and turns ruota to
 * 135 degrees over three seconds. Lifting is expected to bring ruota back to 0, with a vibration
 * of 5 both on landing and on lifting. A burst of eight touches is expected to leave tocchi at 0
 * and ruota still.
 */
using UnityEngine;
using Xunit;

public class ScaleTest
{
    [Fact]
    public void Scale()
    {
        Scena.Nuova();
        var b = Scena.Oggetto<Bilancia>("Bilancia", new Vector3(0, -2, 0));
        b.myCollider2D = b.gameObject.AddComponent<BoxCollider2D>();
        b.ruota = new GameObject("ruota").transform; b.velocita = 5; b.suono = Scena.Clip("bil", 0.1f);
        Host.Step();
        for (int i = 0; i < 3; i++) Scena.Tocca(i, i, i == 0 ? -2 : 3);
        Host.Step();
        Assert.Equal("bil", Scena.Suona());
        Host.StepSeconds(3);
        Assert.Equal(135f, b.ruota.localEulerAngles.z, 1);
        Host.Lift(0); Host.Lift(1); Host.Lift(2); Host.Step(2);
        Assert.Equal(new long[] { 5, 5 }, Host.Vibrations); // landing and lifting on it
        Host.StepSeconds(3);
        Assert.True(b.ruota.localEulerAngles.z < 0.1f);
        for (int i = 0; i < 8; i++) Scena.Tocca(i, 0, i * 0.1f - 2); // more than 7: no tilt
        Host.StepSeconds(1);
        Assert.Equal(0, b.tocchi);
        Assert.True(b.ruota.localEulerAngles.z < 0.1f);
    }
}
