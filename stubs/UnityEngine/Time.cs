// Stand-in for the Unity engine (UnityEngine.Time): frames of 1/60 s, scaled by timeScale.
namespace UnityEngine;

public static class Time
{
    internal const float FRAME = 1f / 60f;
    internal static float s_delta, s_fixedAcc;
    internal static bool s_inFixed;

    public static float time { get; private set; }
    public static float deltaTime => s_inFixed ? fixedDeltaTime : s_delta;
    public static float unscaledTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float timeScale { get; set; } = 1;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static int frameCount { get; private set; }

    internal static void Advance()
    {
        frameCount++;
        unscaledDeltaTime = FRAME;
        unscaledTime += FRAME;
        s_delta = FRAME * timeScale;
        time += s_delta;
    }

    internal static void Reset()
    {
        time = unscaledTime = unscaledDeltaTime = s_delta = s_fixedAcc = 0;
        s_inFixed = false;
        timeScale = 1;
        fixedDeltaTime = 0.02f;
        frameCount = 0;
    }
}
