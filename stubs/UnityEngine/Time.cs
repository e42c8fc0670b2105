// Stands in for the Unity engine: Time, advanced by FrameLoop.RunFrame; realtimeSinceStartup is the clock's.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameStep = 1f / 30f;

        internal static float s_Time;
        internal static float s_DeltaTime = FrameStep;
        internal static float s_UnscaledTime;
        internal static float s_FixedTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;

        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }

        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }

        public static float unscaledTime { get { return s_UnscaledTime; } }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get { return s_FrameCount; } }

        // Real time, as in Unity: the clock's, whatever the frame rate.
        private static readonly System.Diagnostics.Stopwatch s_Realtime = System.Diagnostics.Stopwatch.StartNew();

        public static float realtimeSinceStartup { get { return (float)s_Realtime.Elapsed.TotalSeconds; } }
    }
}
