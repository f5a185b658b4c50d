// Stand-in for the Unity engine's Random (int Range excludes max, float Range includes it).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        // Setting the seed restarts the sequence (the start uses it for repeatable runs).
        public static int seed { set { rng = new System.Random(value); } }

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        public static float Range(float min, float max)
        {
            const int Steps = 1 << 24;
            return min + (max - min) * (rng.Next(Steps + 1) / (float)Steps);
        }
    }
}
