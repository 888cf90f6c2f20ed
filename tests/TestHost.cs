using System;
using System.IO;
using Assets.game.scenes;
using DraneTro.Unity;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the game as example/Player does: the first scene's three objects, then frames until App
/// has opened its first scene.
/// </summary>
internal static class TestHost
{
    public static string Boot(string dataPath = null)
    {
        dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        Host.dataPath = dataPath;
        Host.Reset();
        Locator.Clear();
        new GameObject("Canvas", typeof(Canvas));
        new GameObject("GameLoop", typeof(Assets.game.GameLoop));
        new GameObject("PlatformMonoConstructor", typeof(game.PlatformMonoConstructor));
        RunUntil(() => router != null && router.activeScene != null, 10f);
        return dataPath;
    }

    public static AppRouter router => Locator.Resolve<IAppRouter>() as AppRouter;

    public static IAppScene scene => router.activeScene;

    public static T Resolve<T>() => Locator.Resolve<T>();

    public static string screen => Host.Describe();

    public static void Wait(float seconds) => Host.Run(seconds);

    public static void RunUntil(Func<bool> condition, float maxSeconds)
    {
        for (var t = 0f; !condition(); t += 1f / 60)
        {
            Assert.True(t < maxSeconds, "timed out; screen:\n" + Host.Describe());
            Host.Frame();
        }
    }

    public static void Click(string name)
    {
        Assert.True(Host.Click(name), "no button " + name + "; screen:\n" + Host.Describe());
        Host.Frame();
    }

    /// <summary>
    /// Holds the pointer for the given time and lets go: the knife compresses, then flies.
    /// </summary>
    public static void Hold(float seconds)
    {
        Host.Press(540f, 960f);
        Host.Run(seconds);
        Host.Release();
        Host.Frame();
    }
}
