// Stand-in for the Unity engine's Time (engine not rebuilt): simulated time, 1/60 s per frame, fixed step 0.02 s.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, real;
        internal static int frame;
        internal static bool inFixed;
        static float delta;

        public static float timeScale { get; set; } = 1f;
        public static float time => (float)now;
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        public static float unscaledDeltaTime => 1f / 60f;
        public static float fixedDeltaTime => 0.02f;

        internal static void NextFrame()
        {
            frame++;
            delta = unscaledDeltaTime * timeScale;
            now += delta;
            real += 1.0 / 60;
        }
    }
}
