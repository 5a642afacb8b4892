/*
 * Moves the crank of a GestoreIngranaggi around its pivot. Each gear must turn by the crank angle
 * scaled by its damping. A click, with a strength-5 vibration, must come for every sogliaSuono
 * degrees of travel. LavaLamp samples the effector force over 240 frames and expects it to swing
 * to about plus and minus forzaMassima.
 */
using UnityEngine;
using Xunit;

public class GearsTest
{
    [Fact]
    public void Gears()
    {
        Scena.Nuova();
        var g = Scena.Oggetto<GestoreIngranaggi>("ingranaggi");
        g.pernoManovella = new GameObject("perno").transform;
        g.manovellaRigid = Scena.Oggetto<Rigidbody2D>("manovella");
        g.manovellaRigid.isKinematic = true;
        var m = g.manovella = g.manovellaRigid.transform;
        g.ingranaggi = new[] { new GameObject("i0").transform, new GameObject("i1").transform };
        g.damping = new[] { 1f, 0.5f };
        g.sogliaSuono = 25;
        g.suono = Scena.Clip("clic");
        // Puts the crank one unit from the origin, the given number of degrees clockwise from
        // straight up.
        void Gira(float gradi) => m.position = Quaternion.Euler(0, 0, -gradi) * Vector3.up;   // clockwise from up
        Gira(60);                                          // the jump from 0 in the first 0.1 s does not click
        Host.Step(10);
        Assert.Empty(Host.Vibrations);
        // From 60 to 150 is 90 degrees of travel. At one click per 25 degrees that gives three
        // clicks.
        for (int a = 70; a <= 150; a += 10) { Gira(a); Host.Step(); }
        Assert.Equal(new long[] { 5, 5, 5 }, Host.Vibrations);
        Assert.Equal("clic", Scena.Suona());
        // A gear's z is 360 minus the crank angle times its damping. With damping 1: 360 - 150 =
        // 210. With damping 0.5: 360 - 75 = 285.
        Assert.Equal(210f, g.ingranaggi[0].eulerAngles.z, 2);
        Assert.Equal(285f, g.ingranaggi[1].eulerAngles.z, 2);
        // At 270 the gears read 360 - 270 = 90 and 360 - 135 = 225. The 120-degree jump adds only
        // one click, taking the count from 3 to 4.
        Gira(270);                                         // left of the pivot
        Host.Step();
        Assert.Equal(270f, g.angolo, 2);
        Assert.Equal(90f, g.ingranaggi[0].eulerAngles.z, 2);
        Assert.Equal(225f, g.ingranaggi[1].eulerAngles.z, 2);
        Assert.Equal(4, Host.Vibrations.Count);
        // These steps cross the 360 to 0 seam. The click count must still grow by the travelled
        // angle and not by the 345-degree raw difference.
        Gira(340); Host.Step(); Gira(350); Host.Step(); Gira(5); Host.Step();   // across the top: 25 degrees, no click yet
        Assert.Equal(5, Host.Vibrations.Count);
        Gira(20); Host.Step();
        Assert.Equal(6, Host.Vibrations.Count);
    }

    [Fact]
    public void LavaLamp()
    {
        Scena.Nuova();
        var l = Scena.Oggetto<LavaLamp>("lampada");
        var e = l.areaEffector = l.gameObject.AddComponent<AreaEffector2D>();
        l.forzaMassima = 2; l.velocita = 4;
        float min = 0, max = 0;
        for (int i = 0; i < 240; i++)
        {
            Host.Step();
            min = Mathf.Min(min, e.forceMagnitude); max = Mathf.Max(max, e.forceMagnitude);
        }
        // Both extremes are expected just past ±2, the value of forzaMassima.
        Assert.InRange(max, 2f, 2.1f);
        Assert.InRange(min, -2.1f, -2f);
    }
}
