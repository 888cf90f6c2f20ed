// Stand-in for the Unity engine (UnityEngine.Time): frames of 1/60 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FRAME = 1f / 60f;
        internal static float s_delta, s_fixedAcc;
        internal static bool s_inFixed;

        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_delta;
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Fixed at 0.02 here, while Unity lets fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;

        /// <summary>
        /// Every frame lasts exactly 1/60 s, unlike Unity's measured frame time.
        /// </summary>
        internal static void Advance()
        {
            unscaledDeltaTime = FRAME;
            unscaledTime += FRAME;
            s_delta = FRAME * timeScale;
        }

        internal static void Reset()
        {
            unscaledTime = unscaledDeltaTime = s_delta = s_fixedAcc = 0;
            s_inFixed = false;
            timeScale = 1;
        }
    }
}
