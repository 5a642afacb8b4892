/*
 * Drives a Pottery component with simulated finger strokes on two ring colliders and checks the
 * blend-shape weights, ring scales and vertical offset those strokes produce. Muovi feeds one
 * touch per frame along a straight line. The strokes are chained, so each one starts from the
 * state the last left: picking a ring, pulling outward, pushing back in, then dragging the pot
 * down and up again.
 */
using UnityEngine;
using Xunit;

public class PotteryTest
{
    // The finger from (x, y), n steps of (dx, dy), one a frame.
    static void Muovi(float x, float y, float dx, float dy, int n) { for (int i = 0; i <= n; i++) { Scena.Tocca(0, new Vector3(x + dx * i, y + dy * i)); Host.Step(); } }

    [Fact]
    public void Pottery()
    {
        Scena.Nuova();
        var p = Scena.Oggetto<Pottery>("Pottery");
        p.vaso = Scena.Punto(); p.meshVaso = Scena.Punto();
        var mesh = new Mesh(); for (int i = 0; i < 4; i++) mesh.AddBlendShapeFrame("s" + i, 100, null, null, null);
        p.mesh = p.gameObject.AddComponent<SkinnedMeshRenderer>(); p.mesh.sharedMesh = mesh;
        var w = p.blendShapes = new float[4]; p.dampingDeformazione = 6000; p.modificatoreSuGiu = 60;
        var t = Scena.Oggetto<Touchable>("colliders"); p.containerCollider = t.transform;
        t.onPress.AddListener(p.Toccato); t.onKeep.AddListener(p.Premuto); t.onRelease.AddListener(p.Lasciato);
        p.colliders = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Rings sit at y = 4i - 2, so ring 0 is at -2 and ring 1 at 2; both start at 1.25
            // scale on x and z, the base the scale checks measure from.
            var c = p.colliders[i] = Scena.Punto(new Vector3(0, 4 * i - 2)); c.SetParent(t.transform);
            c.localScale = new Vector3(1.25f, 3, 1.25f); c.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 0.3f, 1);
        }
        Host.Step();
        Muovi(-0.3f, -2, -0.1f, 0, 2); // left ring, outward is -x
        Assert.True(p.indiceCollider == 0 && w[0] == 0);
        Assert.Equal(20, w[1], 0);
        Host.Lift(0); Host.Step();
        Muovi(0.3f, 2, 0.1f, 0, 3);
        Assert.Equal(1, p.indiceCollider);
        Assert.Equal(30, w[3], 0);
        // With w[3] at 30 the ring's x scale is expected at 1.25 + 30 × 0.02 = 1.85.
        Assert.Equal(1.25f + w[3] * 0.02f, p.colliders[1].localScale.x, 4);
        Muovi(0.7f, 2, 0.1f, 0, 3);
        Assert.Equal(50, w[3]);
        // 50 gives 1.25 + 50 × 0.02 = 2.25, so z follows the same rule as x.
        Assert.Equal(2.25f, p.colliders[1].localScale.z, 4);
        Host.Step();
        // The weight is expected on the SkinnedMeshRenderer only one frame after w[3] reached it.
        Assert.Equal(50, p.mesh.GetBlendShapeWeight(3));
        Muovi(1, 2, -0.1f, 0, 8);
        Assert.True(w[3] == 0 && w[2] > 15 && p.colliders[1].localScale.x == 1.25f);
        // A drag down of 0.5 per frame from y 2; pot and collider container are expected to stop
        // at -2.5 rather than follow the finger further.
        Muovi(0.2f, 2, 0, -0.5f, 7);
        Assert.True(p.meshVaso.position.y == -2.5f && p.containerCollider.position.y == -2.5f);
        Muovi(0.2f, -1.5f, 0, 0.5f, 10);
        Assert.True(p.meshVaso.position.y == 0 && p.containerCollider.position.y == 0);
        Host.Lift(0); Host.Step();
        // Called directly after a lift, with no press before it; the asserts expect weights and
        // height unchanged.
        p.Premuto(new Tocco { deltaWorld = new Vector3(1, -1), posizioneWorld = new Vector3(1, 2) });
        Assert.True(w[2] > 15 && w[3] == 0 && p.meshVaso.position.y == 0);
    }
}
