// Stand-in for Unity's UnityEngine.Random: one seeded System.Random, Unity's ranges.
namespace UnityEngine {
    public static class Random {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }
        // 0..1, both ends included.
        public static float value => rng.Next(0x1000001) / (float)0x1000000;
        // Integer: max excluded (min when equal); float: both ends included.
        public static int Range(int min, int max) => min + System.Math.Sign(max - min) * rng.Next(System.Math.Abs(max - min));
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
