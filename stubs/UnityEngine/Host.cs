// NOT Unity's: the host's side of the engine stand-in, the part a phone and a scene play in a run outside Unity:
// stepping frames, resetting the world, feeding touches, tilt, compass, gyro and keys, and reading what the phone recorded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public class PhoneCall
        {
            public string Target, Method;
            public object[] Args;
        }

        public static readonly List<PhoneCall> PhoneCalls = new List<PhoneCall>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>The durations the phone's vibrator was asked for, in order.</summary>
        public static List<long> Vibrations => PhoneCalls.Where(c => c.Method == "vibrate").Select(c => Convert.ToInt64(c.Args[0])).ToList();

        public static void RecordPhoneCall(string target, string method, params object[] args) =>
            PhoneCalls.Add(new PhoneCall { Target = target, Method = method, Args = args });

        /// <summary>Empties the world: objects, time, input, gravity, PlayerPrefs, phone records; seeds Random.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (GameObject g in World.gameObjects)
            {
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            World.Clear();
            EngineHooks.Reset();
            Time.timeDouble = Time.unscaledDouble = 0; Time.frameCount = 0; Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.values.Clear();
            PhoneCalls.Clear(); Exceptions.Clear();
            Screen.width = 1080; Screen.height = 1920;
            Application.version = "1.0"; Application.targetFrameRate = -1;
            SystemInfo.supportsGyroscope = false;
            Random.InitState(seed);
        }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) World.Frame(); }
        public static void StepSeconds(float seconds) => Step((int)Math.Ceiling(seconds * 60 - 1e-3));

        /// <summary>Puts finger id down at a screen position, or moves it there if it is down.</summary>
        public static void Touch(int fingerId, Vector2 screenPosition)
        {
            var f = Input.fingers.FirstOrDefault(x => x.id == fingerId && !x.lifted);
            if (f == null) Input.fingers.Add(f = new Input.Finger { id = fingerId, pos = screenPosition, last = screenPosition });
            f.pos = screenPosition;
        }
        public static void Lift(int fingerId) { foreach (var f in Input.fingers) if (f.id == fingerId) f.lifted = true; }
        public static void PressKey(KeyCode key) => Input.keysPressed.Add(key);

        public static Vector3 Acceleration { set => Input.acceleration = value; }
        public static float CompassHeading { set => Input.compass.magneticHeading = value; }
        public static Vector3 GyroRate { set => Input.gyro.rotationRateUnbiased = value; }
        public static bool SupportsGyroscope { set => SystemInfo.supportsGyroscope = value; }
        public static string Version { set => Application.version = value; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
    }
}
