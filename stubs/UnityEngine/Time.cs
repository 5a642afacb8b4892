// Stand-in for Unity's Time: fixed frames of 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float frame = 1f / 60f;
        internal static double timeDouble, unscaledDouble;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float deltaTime => frame * timeScale;
        public static float unscaledDeltaTime => frame;
        public static float time => (float)timeDouble;
        public static float unscaledTime => (float)unscaledDouble;
    }
}
