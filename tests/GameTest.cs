using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test boots the game in "Menu" from an empty world and empty prefs, and plays it through the host.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "tower-defence-test-prefs.txt"));
        PlayerPrefs.DeleteAll();
        (PlayerState.GameOver, PlayerState.GameWin) = (false, false);
        Engine.Output = Log.Add;
        Host.Boot();
    }

    public void Dispose() => Assert.DoesNotContain(Log, line => line.StartsWith("error:"));

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    protected static void Wait(float seconds) => Host.Wait(seconds);
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) where T : class => Find(name)?.GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    protected bool Heard(string sound) => Log.Contains("sound: " + sound);
    protected static TankController[] Tanks(string tag) =>
        GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<TankController>()).Where(t => t != null).ToArray();

    /// <summary>Chooses the level and mission in the menu and plays until the level has faded in.</summary>
    protected void Play(int level = 1, int mission = 1) =>
        Do("press LevelsButton", "wait 0.5", $"press Level{level}Button", $"press Mission{mission}Button", "press PlayButton", "wait 1.5");

    protected void Build(string tower, string spot) => Do($"press {tower}Button", $"click {spot}");

    /// <summary>Opens a built spot's options and presses its upgrade button.</summary>
    protected void Upgrade(int spot) => Do($"click Spot{spot}", "wait 0.3", $"press Upgrade{spot}", "wait 0.3");
}
