/*
 * Tests a stone-stacking scene. Stones spawn from a prefab one at a time at a sky point, are
 * grabbed and dragged by touch, fall under gravity once released, and can be shaken. The prefab
 * starts inactive with a kinematic rigidbody and a Touchable. Its press, release, drag-begin and
 * hold events call Pietra and SassiZen methods.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZenStonesTest
{
    [Fact]
    public void ZenStones()
    {
        Scena.Nuova();
        var z = Scena.Oggetto<SassiZen>("Sassi");
        z.numeroSassi = 3; z.posizionePietraCielo = Scena.Punto(new Vector3(0, 3)); z.containerSassi = Scena.Punto();
        z.scrittaTutorial = new GameObject(); z.sassiZenTutorial = z.gameObject.AddComponent<SpriteRenderer>();
        // There are four meshes for three stones, and each collider mesh spans a unit cube around
        // the origin.
        z.meshSassi = Enumerable.Range(0, 4).Select(i => new Mesh()).ToArray();
        z.colliderSassi = Enumerable.Range(0, 4).Select(i => new Mesh { vertices = new[] { -Vector3.one / 2, Vector3.one / 2 } }).ToArray();
        var p = new GameObject("sasso"); p.SetActive(false);
        p.AddComponent<MeshFilter>(); p.AddComponent<MeshCollider>(); p.AddComponent<Rigidbody>().isKinematic = true;
        var pi = p.AddComponent<Pietra>(); var t = p.AddComponent<Touchable>();
        t.onPress.AddListener(pi.Prendi); t.onRelease.AddListener(pi.Lascia); t.onBeginDrag.AddListener(z.OnBeginDrag); t.onKeep.AddListener(z.OnKeep);
        z.sassoPrefab = p;
        // After 1.6 seconds three stones exist, but only the first is active, at the sky point and
        // at unit scale, and pietreMesse counts it as 1.
        Host.StepSeconds(1.6f);
        var s = z.sassi; var r = s[0].GetComponent<Rigidbody>();
        Assert.True(s.Length == 3 && z.pietreMesse == 1 && s[0].activeSelf && !s[1].activeSelf);
        Assert.True(s[0].transform.position == new Vector3(0, 3) && s[0].transform.localScale == Vector3.one);
        Scena.Tocca(0, new Vector3(0, 3)); Host.Step();
        // Pressing turns off both kinematic and gravity on the stone so it can follow the drag.
        Assert.False(r.isKinematic || r.useGravity);
        Scena.Tocca(0, new Vector3(0.05f, 3)); Host.Step();
        Scena.Tocca(0, new Vector3(1, 2.5f)); Host.StepSeconds(2);
        // Two seconds of dragging toward (1, 2.5) should bring the stone within 0.15 of (0.95,
        // 2.5) without yet counting it as placed.
        Scena.Vicino(new Vector3(0.95f, 2.5f), s[0].transform.position, 0.15f);
        Assert.Equal(1, z.pietreMesse);
        Host.Lift(0); Host.Step(30);
        // Release turns gravity on and spawns the second stone with a different mesh, and
        // pietreMesse becomes 2.
        Assert.True(r.useGravity && z.pietreMesse == 2 && s[1].activeSelf);
        Assert.NotSame(s[0].GetComponent<MeshFilter>().sharedMesh, s[1].GetComponent<MeshFilter>().sharedMesh);
        Host.Step(20);
        Scena.Tocca(0, new Vector3(0, 3)); Host.Step();
        z.Shake();
        var v = r.velocity;
        // Shake gives the held stone a nonzero x velocity within plus or minus 2 and no z
        // velocity, while the second stone stays still.
        Assert.True(Mathf.Abs(v.x) <= 2 && Mathf.Abs(v.y) <= 2 && v.z == 0 && v.x != 0);
        Assert.Equal(Vector3.zero, s[1].GetComponent<Rigidbody>().velocity);
        Host.Lift(0); Host.Step(30);
        Assert.True(s[1].transform.position.y < 2 && z.pietreMesse == 3 && s[2].activeSelf);
    }
}
