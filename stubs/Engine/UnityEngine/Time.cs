// Stand-in for Unity's Time (engine not available here): simulated time that only FrameDriver advances.
namespace UnityEngine
{
    public static partial class Time
    {
        // Kept in double so many small steps add up without drift.
        internal static double timeD;
        internal static double realtimeD;

        /// <summary>Scaled time since the start, in seconds.</summary>
        public static float time { get { return (float)timeD; } }
        /// <summary>Scaled length of the last frame, in seconds.</summary>
        public static float deltaTime { get; private set; }
        /// <summary>Unscaled simulated time since the start (not the wall clock).</summary>
        public static float realtimeSinceStartup { get { return (float)realtimeD; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Step(float unscaledDeltaTime)
        {
            frameCount++;
            deltaTime = unscaledDeltaTime * timeScale;
            timeD += deltaTime;
            realtimeD += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            timeD = 0;
            realtimeD = 0;
            deltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
