/*
 * Checks the GarvedexFramework helpers on plain values: centroid, array compare, copy and
 * all-true, 2D distance that drops one axis, axis zeroing, linear remapping, and the Punch scale
 * animation over stepped frames. The second test covers empty and null input, mismatched lengths,
 * targets of another size, and the x and y axes.
 */
using UnityEngine;
using Xunit;
using G = GarvedexFramework;

public class GarvedexFrameworkTest
{
    [Fact]
    public void GarvedexFramework()
    {
        Assert.Equal(new Vector3(1, 2, 3), G.Centroide(new[] { Vector3.zero, new Vector3(2, 4, 6) }));
        Assert.True(G.ComparaArray(new[] { true, false }, new[] { true, false }));
        // tenuto keeps a reference to a, so the test can show that CopiaArray fills the same array
        // when the lengths match.
        bool[] da = { true, false }, a = new bool[2], tenuto = a;
        G.CopiaArray(da, ref a);
        Assert.Same(tenuto, a);
        Assert.Equal(da, a);
        Assert.True(G.IsArrayTrue(new[] { true, true }));
        // With no axis given, z is dropped: sqrt(3² + 4²) = 5, and the 9 is ignored.
        Assert.Equal(5, G.Distanza2D(Vector3.zero, new Vector3(3, 4, 9)));
        Assert.Equal(new Vector3(1, 2, 0), new Vector3(1, 2, 3).AzzeraAsse());
        // Map extrapolates past the input range: 15 is 1.5 of the way through 0..10, so 5 + 1.5 ×
        // 3 = 9.5.
        Assert.Equal(9.5f, G.Map(15, 0, 10, 5, 8));
        Scena.Nuova();
        var t = new GameObject("p").transform;
        t.Punch();
        float max = 0;
        for (int i = 0; i < 25; i++) { Host.Step(); max = Mathf.Max(max, t.localScale.x); }
        // Punch is expected to peak at scale 1.2 within 25 frames and then return exactly to one.
        Assert.Equal(1.2f, max, 3);
        Assert.Equal(Vector3.one, t.localScale);
    }

    [Fact]
    public void EdgeCasesAndOtherAxes()
    {
        // Empty and null input must give the zero vector, along with an error that mentions
        // Centroide.
        Assert.Contains("Centroide", UtilitiesTest.Errori(() => Assert.Equal(Vector3.zero, G.Centroide(new Vector3[0]))));
        Assert.Contains("Centroide", UtilitiesTest.Errori(() => Assert.Equal(Vector3.zero, G.Centroide(null))));
        Assert.False(G.ComparaArray(new[] { true }, new[] { true, true }));
        Assert.False(G.ComparaArray(new[] { true, true }, new[] { true, false }));
        bool[] a = new bool[1], tenuto = a;
        // When the source is longer than the target, the target is expected to be replaced by a
        // new array of the source's length.
        G.CopiaArray(new[] { true, true }, ref a);
        Assert.NotSame(tenuto, a);
        Assert.Equal(new[] { true, true }, a);
        Collider[] c = { new GameObject("c").AddComponent<BoxCollider>() }, d = new Collider[3];
        G.CopiaArray(c, ref d);
        Assert.Equal(c, d);
        Assert.False(G.IsArrayTrue(new[] { true, false }));
        Assert.True(G.IsArrayTrue(new bool[0]));
        var p = new Vector3(12, 3, 4);
        // Asse.x drops x: sqrt(3² + 4²) = 5. Asse.y drops y from (5, 9, 12): sqrt(25 + 144) = 13.
        Assert.Equal(5, G.Distanza2D(Vector3.zero, p, Asse.x), 4);
        Assert.Equal(13, G.Distanza2D(Vector3.zero, new Vector3(5, 9, 12), Asse.y), 4);
        Assert.Equal(new Vector3(12, 0, 4), p.AzzeraAsse(Asse.y));
        Assert.Equal(new Vector3(0, 3, 4), p.AzzeraAsse(Asse.x));
        Scena.Nuova();
        var t = new GameObject("p").transform;
        // A moveX tween toward 5 runs first, then two Punch calls four frames apart. A second
        // later the scale rests at the passed 0.5, and x must still lie between 0 and 1.
        LeanTween.moveX(t.gameObject, 5, 1);
        t.Punch(2, 0.5f);
        Host.Step(4);
        t.Punch(2, 0.5f);
        Host.StepSeconds(1);
        Assert.Equal(Vector3.one * 0.5f, t.localScale);
        Assert.InRange(t.position.x, 0, 1);
    }
}
