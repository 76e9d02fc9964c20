using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: its scene builders on the engine stand-in's host.
/// </summary>
static class Play
{
    public static void Start()
    {
        Host.Reset();
        Scenes.Register();
        Host.Load(0);
        Host.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Frame();
    }

    // Clicks a button drawn in the last frame, then runs a frame more so a loaded scene draws.
    public static void Click(string name)
    {
        Assert.Contains(("button", name), Host.Drawn);
        Host.Click(name);
        Frames(2);
    }

    public static void Level(string button)
    {
        Start();
        Click("start");
        Click(button);
    }

    public static void Hit(string target, float speed = 10)
    {
        Host.Collide(GameObject.Find("Player"), GameObject.Find(target), speed);
        Host.Frame();
    }

    public static bool Shows(string text) => Host.Drawn.Any(d => d.text == text);

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
