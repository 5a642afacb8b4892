// Stand-in for Unity's Input on a phone: touches, tilt, compass, gyro and keys, fed by the Host each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { B = 98 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Compass
    {
        public bool enabled { get; set; }
        public float magneticHeading { get; internal set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRateUnbiased { get; internal set; }
    }

    public static class Input
    {
        internal class Finger { public int id; public Vector2 pos, last; public bool isNew = true, lifted; }
        internal static readonly List<Finger> fingers = new List<Finger>();
        internal static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration { get; internal set; }
        public static Compass compass { get; internal set; } = new Compass();
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];

        public static Vector3 mousePosition => current.Length > 0 ? (Vector3)current[0].position : Vector3.zero;
        public static bool GetMouseButton(int button) => button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended;
        public static bool GetMouseButtonDown(int button) => button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began;
        public static bool GetMouseButtonUp(int button) => button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Ended;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // Builds this frame's touches from the fingers the host holds: Began, Moved/Stationary, then Ended once.
        internal static void NewFrame()
        {
            fingers.RemoveAll(f => f.lifted && !f.isNew && current.Any(t => t.fingerId == f.id && t.phase == TouchPhase.Ended));
            var list = new List<Touch>();
            foreach (Finger f in fingers)
            {
                if (!multiTouchEnabled && list.Count > 0) break;
                TouchPhase phase = f.isNew ? TouchPhase.Began : f.lifted ? TouchPhase.Ended : f.pos != f.last ? TouchPhase.Moved : TouchPhase.Stationary;
                list.Add(new Touch { fingerId = f.id, position = f.pos, deltaPosition = f.isNew ? Vector2.zero : f.pos - f.last, phase = phase });
                f.isNew = false;
                f.last = f.pos;
            }
            current = list.ToArray();
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
        }

        internal static void Reset()
        {
            fingers.Clear(); keysPressed.Clear(); keysDown.Clear(); current = new Touch[0];
            multiTouchEnabled = true; acceleration = Vector3.zero; compass = new Compass(); gyro = new Gyroscope();
        }
    }
}
