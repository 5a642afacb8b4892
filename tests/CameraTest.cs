/*
 * Checks two cameras. CameraMonete frames three coin transforms, draws a line between the last
 * two, and places and stretches a trigger along that line. OrbitCamera turns its axes by finger
 * drags received through a Touchable's onKeep on a large surface. Each case is re-run with
 * Host.Step after moving coins or the touch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraTest
{
    [Fact]
    public void CoinsCamera()
    {
        Scena.Nuova();
        var c = Scena.Oggetto<CameraMonete>("CameraMonete");
        c.monete = new[] { new Vector3(0, 0, 0), new Vector3(6, 0, 0), new Vector3(6, 8, 0) }
            .Select(p => Scena.Punto(p)).ToArray();
        c.moneteGoal = new Transform[2]; c.cam = Scena.Cam.transform; c.myCam = Scena.Cam;
        c.linea = c.gameObject.AddComponent<LineRenderer>(); c.trigger = Scena.Punto();
        Host.Step();
        // The line runs from coin 1 to coin 2 at z 1. The trigger sits at coin 1 facing coin 2 and
        // is scaled along z to their distance, which is 8 here.
        Scena.Vicino(new Vector3(6, 0, 1), c.linea.GetPosition(0)); Scena.Vicino(new Vector3(6, 8, 1), c.linea.GetPosition(1));
        Scena.Vicino(new Vector3(6, 0, 1), c.trigger.position); Scena.Vicino(Vector3.up, c.trigger.forward);
        Assert.Equal(8f, c.trigger.localScale.z, 3);
        // The camera centres on the coins' box, (3,4), and keeps z -10.
        Scena.Vicino(new Vector3(3, 4, -10), c.cam.position);
        Assert.Equal(10f, Scena.Cam.orthographicSize, 3);
        c.monete[2].position = new Vector3(30, 0, 0); Host.Step();
        Assert.Equal(15f, Scena.Cam.orthographicSize);
        Scena.Vicino(new Vector3(15, 0, -10), c.cam.position);
        // With all three coins within one unit of each other, the size is 5.
        c.monete[2].position = new Vector3(1, 1, 0); c.monete[1].position = new Vector3(1, 0, 0); Host.Step();
        Assert.Equal(5f, Scena.Cam.orthographicSize);
        // TagliaTraguardo(0) moves the line start to coin 0, and the trigger moves with it.
        c.TagliaTraguardo(2); Host.Step(); // the other end: ignored
        Scena.Vicino(new Vector3(1, 0, 1), c.linea.GetPosition(0));
        c.TagliaTraguardo(0); Host.Step();
        Scena.Vicino(new Vector3(0, 0, 1), c.linea.GetPosition(0));
        Scena.Vicino(new Vector3(0, 0, 1), c.trigger.position);
    }

    [Fact]
    public void OrbitCamera()
    {
        Scena.Nuova(); Host.SetScreen(1000, 1500);
        var o = Scena.Oggetto<CameraOrbit>("Orbit");
        var start = new Vector3(0, 0, -5);
        o.asseX = Scena.Punto(start); o.asseY = Scena.Punto(start);
        o.velocitaRotazioneY = o.velocitaRotazioneX = 6000;
        var sup = Scena.Oggetto<BoxCollider>("superficie", new Vector3(0, 0, 1));
        sup.size = new Vector3(20, 20, 0.1f);
        // Drag deltas reach Gira through the surface's onKeep callback.
        sup.gameObject.AddComponent<Touchable>().onKeep.AddListener(o.Gira);
        Host.Step();
        Host.Touch(0, new Vector2(500, 750)); Host.Step();
        Host.Touch(0, new Vector2(600, 750)); Host.Step(); // 0.1 of the width: 0.1 × 1.5 × 6000 / 60 = 15°
        Scena.Vicino(Quaternion.AngleAxis(15, Vector3.up) * start, o.asseX.position);
        Scena.Vicino(start, o.asseY.position);
        // 150 px is 0.1 of the 1500 height, so 0.1 × 6000 / 60 = 10° about x. The vertical drag
        // turns only asseY and does not get the 1.5 factor the horizontal drag gets.
        Host.Touch(0, new Vector2(600, 900)); Host.Step();
        Scena.Vicino(Quaternion.AngleAxis(10, Vector3.right) * start, o.asseY.position);
        Scena.Vicino(Quaternion.AngleAxis(15, Vector3.up) * start, o.asseX.position);
    }
}
