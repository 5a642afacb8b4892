/*
 * Hangs baubles on a tree through a Pino controller. A background Touchable feeds finger drags to
 * OnKeep and OnRelease, and each bauble's own Touchable starts the drag. The test checks device
 * tilt driving DynamicBone force, and hanging on release over the tree layer with a sound. Shake
 * loosens everything, a fast throw is capped at velocitaMassima, and a slow release off the tree
 * leaves the bauble at rest.
 */
using UnityEngine;
using Xunit;

public class ChristmasTreeTest
{
    [Fact]
    public void ChristmasTree()
    {
        Scena.Nuova();
        var p = Scena.Oggetto<Pino>("Pino");
        // layerMaskAlbero picks out layer 22, which the tree object uses.
        p.velocitaDrag = 60; p.velocitaMassima = 5; p.potenzaThrow = 100; p.potenzaShake = 2; p.layerMaskAlbero = 1 << 22;
        p.suonoPallinaAttaccata = Scena.Clip("attacca"); p.dynamicBoneScript = p.gameObject.AddComponent<DynamicBone>();
        var albero = new GameObject("albero") { layer = 22 }.transform; albero.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 6, 1);
        var f = Scena.Oggetto<Touchable>("fondo", new Vector3(0, 0, 5)); f.gameObject.layer = 9; f.layerMask = 1 << 9;
        f.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1); // behind everything, follows the finger
        f.onKeep.AddListener(p.OnKeep); f.onRelease.AddListener(p.OnRelease);
        var scatola = Scena.Punto(); var r = new Rigidbody[2]; p.palleNatale = new PallaNatale[3];
        for (int i = 0; i < 2; i++)
        {
            var g = new GameObject("palla"); g.transform.SetParent(scatola); g.transform.position = new Vector3(2 * i - 1, -4, -3);
            g.AddComponent<SphereCollider>(); (r[i] = g.AddComponent<Rigidbody>()).useGravity = false;
            g.AddComponent<Touchable>().onPress.AddListener(t => p.OnPress(g));
            p.palleNatale[i] = g.AddComponent<PallaNatale>();
        }
        // The finger moves from (x,-4) to (x1,0) over 11 frames, rising 0.4 per frame, and one
        // more step follows.
        void Trascina(float x, float x1) { for (int i = 0; i <= 10; i++) { Scena.Tocca(0, new Vector3(x + (x1 - x) * i / 10, -4 + 0.4f * i)); Host.Step(); } Host.Step(); }
        // A loose bauble is back in the box, dynamic, affected by gravity and touchable again.
        bool Sciolta(Rigidbody b) => b.transform.parent == scatola && !b.isKinematic && b.useGravity && b.GetComponent<Touchable>().enabled;
        Host.Acceleration = new Vector3(0.5f, 0, 0); Host.Step(2);
        // A tilt of 0.5 on x must give a DynamicBone force of 0.01 on x.
        Assert.Equal(0.01f, p.dynamicBoneScript.m_Force.x, 4);
        Trascina(-1, -1);
        Assert.False(r[0].GetComponent<Touchable>().enabled);
        Scena.Vicino(new Vector3(-1, 0, -3), r[0].position);
        Host.Lift(0); Host.Step(10);
        // Released over the tree, the bauble is parented to it, made kinematic and pushed from z
        // -3 to z -2.
        Assert.True(r[0].transform.parent == albero && r[0].isKinematic);
        Scena.Vicino(new Vector3(-1, 0, -2), r[0].position);
        Assert.Equal("attacca", Scena.Suona());
        p.Shake();
        Assert.True(Sciolta(r[0]));
        var v = r[1].velocity;
        // The unhung bauble gets a random nonzero velocity within ±2 on x and y, and none on z.
        Assert.True(v != Vector3.zero && Mathf.Abs(v.x) <= 2 && Mathf.Abs(v.y) <= 2 && v.z == 0);
        Scena.Tocca(0, new Vector3(-1, 0)); Host.Step();
        Scena.Tocca(0, new Vector3(0, 1)); Host.Lift(0); Host.Step(); // fast over the tree: thrown, capped
        Assert.True(Sciolta(r[0]) && Mathf.Abs(r[0].velocity.magnitude - 5) < 1e-3);
        // The drag ends at x 2.5, beyond the tree's box, which spans x -2 to 2.
        Trascina(1, 2.5f);
        Host.Lift(0); Host.Step(); // slow off the tree: let go
        Assert.True(Sciolta(r[1]) && r[1].velocity == Vector3.zero);
    }
}
