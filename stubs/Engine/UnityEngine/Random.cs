// Stand-in for Unity's Random (engine not available here): a seeded System.Random, so runs repeat; FrameDriver.Reset reseeds it.
namespace UnityEngine
{
    public static partial class Random
    {
        private const int Seed = 12345;
        private static System.Random _random = new System.Random(Seed);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }

        internal static void Reseed() { _random = new System.Random(Seed); }
    }
}
