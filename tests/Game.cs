// Plays the game as the example does: the example's levels on the UnityEngine stand-in, keys held through
// its input and frames of 1/60 s. The scripts share static state, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public const float Frame = 1 / 60f;

    // Opens the menu as the game starts; state that the menu doesn't reset is reset here.
    public static void Menu()
    {
        Time.timeScale = 1;
        GlobalVars.isPaused = false;
        GlobalVars.highScore = 0;
        Application.quitRequested = false;
        Levels.Register();
        Host.Load("menu");
    }

    // Starts lvl1 from the menu and runs its first frame.
    public static void Start()
    {
        Menu();
        Press("space");
        Run(Frame);
    }

    public static void Run(float seconds)
    {
        for (var i = 0; i < Math.Round(seconds / Frame); i++) Host.Frame(Frame);
    }

    // Runs frames until the condition holds and returns the seconds that took.
    public static float Until(Func<bool> condition, float atMost = 30)
    {
        var seconds = 0f;
        for (; !condition() && seconds < atMost; seconds += Frame) Host.Frame(Frame);
        return seconds;
    }

    public static void Press(string key, float seconds = Frame)
    {
        Input.Hold(key);
        Run(seconds);
        Input.Release(key);
    }

    public static GameObject Player => GameObject.FindWithTag("Player");

    public static T The<T>() where T : Component => Host.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static List<GameObject> All(string name) => Host.Objects.Where(g => g.name == name).ToList();

    public static List<string> Texts => Host.Objects.Select(g => g.GetComponent<GUIText>()).Where(t => t != null).Select(t => t.text).ToList();

    public static T Spawn<T>(T prefab, Vector3 at) where T : UnityEngine.Object => (T)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);

    public static BasicEnemyScript Enemy(Vector3 at) => Spawn(The<BasicSpawnerScript>().enemy, at).GetComponent<BasicEnemyScript>();

    // Brings the panete with a score of 50 and runs its first frame.
    public static PaneteGearScript Panete()
    {
        GlobalVars.score = 50;
        Run(2 * Frame);
        return The<PaneteGearScript>();
    }

    public static void Near(float expected, float actual, float within = 0.01f) => Assert.InRange(actual, expected - within, expected + within);
}
