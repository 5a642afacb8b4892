/*
 * Frame-by-frame checks of small movement and look behaviours, each wired by hand with Scena
 * helpers and advanced with Host.Step. Motion runs rotation, scaling, shaking, a water reflection
 * and a speed cap together for 130 frames and samples positions on every frame. Following moves a
 * target once and compares each follower after one frame and after 200. The LookAt test checks
 * which local axis ends up facing a point, and Looks covers sprite-sheet timing, random colours
 * and the points of a circular edge collider.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BehavioursTest
{

    [Fact]
    public void Motion()
    {
        Scena.Nuova();
        var r = Scena.Oggetto<Rotazione>("r"); r.velocita = 90;
        var sc = Scena.Oggetto<Scala>("s"); sc.transform.localScale = Vector3.one * 2; sc.scalaFinale = 2; sc.velocita = 2;
        var sh = Scena.Oggetto<Shaker>("sh", new Vector3(5, 5, 5)); sh.raggio = new Vector3(1, 2, 0);
        var w = Scena.Oggetto<RiflessoAcqua>("w"); w.posFinale = new Vector3(0, 3, 0); w.velocita = 1;
        var rb = Scena.Oggetto<Rigidbody>("rb"); rb.useGravity = false; rb.velocity = new Vector3(30, 40, 0);
        var ls = rb.gameObject.AddComponent<LimitSpeed>(); ls.rigid = rb; ls.maxSpeed = 10;
        var shake = new List<Vector3>(); var y = new List<float>();
        for (int i = 0; i < 130; i++)
        {
            Host.Step();
            shake.Add(sh.transform.position); y.Add(w.transform.position.y);
            // Partway through, at frame 46, the scale is expected near 4 within 0.01. By the end
            // it is back at the starting 2.
            if (i == 46) Scena.Vicino(Vector3.one * 4, sc.transform.localScale, 0.01f);
            // Frame 59 is the 60th step, one second at 1/60 s per step, so velocita 90 gives 90
            // degrees.
            if (i == 59) Assert.Equal(90, r.transform.eulerAngles.z, 2);
        }
        Scena.Vicino(Vector3.one * 2, sc.transform.localScale);   // sin(4.33) < 0: rests at the start scale
        // The starting velocity (30,40,0) has a magnitude of 50. Capping it to maxSpeed 10 keeps
        // the direction and gives (6,8,0).
        Scena.Vicino(new Vector3(6, 8, 0), rb.velocity);
        // The shaker starts at (5,5,5) with raggio (1,2,0), so x stays within 5±1, y within 5±2,
        // and z never changes.
        Assert.All(shake, p => { Assert.InRange(p.x, 4, 6); Assert.InRange(p.y, 3, 7); Assert.Equal(5, p.z); });
        // Only 19 to 22 of the 129 frame-to-frame pairs change position, so the shaker moves about
        // once every six frames rather than on every frame.
        Assert.InRange(Enumerable.Range(1, 129).Count(i => shake[i] != shake[i - 1]), 19, 22);
        // y drops by more than 1 between frames exactly twice, so the reflection restarts from low
        // twice while its peak stays just under posFinale 3.
        Assert.Equal(2, Enumerable.Range(1, 129).Count(i => y[i] < y[i - 1] - 1));
        Assert.InRange(y.Max(), 2.9f, 3f);
        Assert.InRange(y[89], 1.3f, 1.7f);
        // A velocity of (0,3,4) has a magnitude of 5, which is under the cap, so it must pass
        // through unchanged.
        rb.velocity = new Vector3(0, 3, 4);
        Host.Step();
        Scena.Vicino(new Vector3(0, 3, 4), rb.velocity);
    }

    [Fact]
    public void Following()
    {
        Scena.Nuova();
        var t = new GameObject("t").transform;
        // esatto has no velocitaFollow and keeps its starting offset (1,2,0) from the target.
        // After the target jumps to x 10, it sits at (11,2,0) one frame later.
        var esatto = Scena.Oggetto<Segui>("e", new Vector3(1, 2, 0)); esatto.target = t;
        // With velocitaFollow 6, dolce moves only from x 1 to x 2 in the first frame, but it
        // reaches (11,2,0) within 200 frames.
        var dolce = Scena.Oggetto<Segui>("d", new Vector3(1, 2, 0)); dolce.target = t; dolce.velocitaFollow = 6;
        // The child starts at the origin while sd is at (2,0,0). It covers 0.195 in the first
        // measured frame and reaches (2,0,0) after 200.
        var sd = Scena.Oggetto<SeguiDistanza>("sd", new Vector3(2, 0, 0)); sd.figlio = new GameObject("f").transform; sd.velocita = 3;
        // The shadow should sit at its parent's position plus offset, giving (10.5,-0.5,1).
        var om = Scena.Oggetto<ShadowSprite>("om"); om.parent = t; om.offset = new Vector3(0.5f, -0.5f, 1);
        // The line's point 0 follows startPoint and point 1 follows endPoint.
        var pb = Scena.Oggetto<PufferBall>("pb"); pb.startPoint = t; pb.endPoint = sd.transform; pb.linea = pb.gameObject.AddComponent<LineRenderer>();
        Host.Step();
        t.position = new Vector3(10, 0, 0);
        Host.Step();
        Scena.Vicino(new Vector3(11, 2, 0), esatto.transform.position);
        Scena.Vicino(new Vector3(2, 2, 0), dolce.transform.position);
        Scena.Vicino(new Vector3(0.195f, 0, 0), sd.figlio.position);
        Scena.Vicino(new Vector3(10.5f, -0.5f, 1), om.transform.position);
        Scena.Vicino(t.position, pb.linea.GetPosition(0));
        Scena.Vicino(sd.transform.position, pb.linea.GetPosition(1));
        Host.Step(200);
        Scena.Vicino(new Vector3(11, 2, 0), dolce.transform.position);
        Scena.Vicino(new Vector3(2, 0, 0), sd.figlio.position);
    }

    [Fact]
    public void LookAtPointsAnAxisAwayOrTowardAndKeepsLockedAxes()
    {
        Scena.Nuova();
        var t = Scena.Punto(3, 0, 4);
        // The local function L builds a LookAt aimed at t = (3,0,4), whose unit direction from the
        // origin is (0.6,0,0.8).
        LookAt L(Asse a, bool inv = false, bool z = false) { var l = Scena.Oggetto<LookAt>("l"); l.target = t; l.asseLocalUp = a; l.invertiAsse = inv; l.z = z; return l; }
        var via = L(Asse.z); var verso = L(Asse.y, true); var bloccato = L(Asse.x, false, true);
        Host.Step();
        // Without invertiAsse, forward points away from the target. With it, up points toward the
        // target. With z set, right ends at (-1,0,0).
        Scena.Vicino(new Vector3(-0.6f, 0, -0.8f), via.transform.forward);
        Scena.Vicino(new Vector3(0.6f, 0, 0.8f), verso.transform.up);
        Scena.Vicino(new Vector3(-1, 0, 0), bloccato.transform.right);
    }

    [Fact]
    public void Looks()
    {
        Scena.Nuova();
        var ss = Scena.Oggetto<SpriteRenderer>("ss");
        var fogli = Enumerable.Range(0, 3).Select(i => new Sprite()).ToArray();
        var anim = ss.gameObject.AddComponent<SpriteSheet>(); anim.sprites = fogli; anim.velocita = 0.1f;
        var colori = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
        var sb = Scena.Oggetto<StressBall>("sb"); sb.colori = colori; sb.materiale = new Material((Shader)null);
        var bi = Scena.Oggetto<Bicchiere>("bi"); bi.colori = colori;
        bi.sprites = new[] { new GameObject("a").AddComponent<SpriteRenderer>(), new GameObject("b").AddComponent<SpriteRenderer>() };
        var ce = Scena.Oggetto<CircleEdgeCollider2D>("ce"); ce.Radius = 2; ce.NumPoints = 4;
        var edge = ce.GetComponent<EdgeCollider2D>();
        Host.Step();
        // After the first step the sheet shows fogli[1]. Each further 0.1 s (velocita) advances
        // one frame, and it wraps from 2 back to 0.
        Assert.Same(fogli[1], ss.sprite);
        Assert.Contains(sb.materiale.color, colori);
        Assert.Contains(bi.sprites[0].color, colori);
        // Both glass sprites share a single colour drawn from colori.
        Assert.Equal(bi.sprites[0].color, bi.sprites[1].color);
        // Radius 2 with NumPoints 4 gives five points: top, right, bottom, left, then top again to
        // close the ring. Rounding removes floating-point noise.
        Assert.Equal(new[] { new Vector2(0, 2), new Vector2(2, 0), new Vector2(0, -2), new Vector2(-2, 0), new Vector2(0, 2) },
            edge.points.Select(p => new Vector2(System.MathF.Round(p.x), System.MathF.Round(p.y))));
        Host.StepSeconds(0.1f);
        Assert.Same(fogli[2], ss.sprite);
        Host.StepSeconds(0.1f);
        Assert.Same(fogli[0], ss.sprite);
        ce.Radius = 3; Host.Step();
        Assert.Equal(3, edge.points[0].y, 4);
        ce.NumPoints = 6; Host.Step();
        // Six points give a pointCount of 7, again with the first point repeated to close the
        // ring.
        Assert.Equal(7, edge.pointCount);
    }
}
