using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Starts a scene as example/ builds it and feeds it frames as the program does, keeping what it printed.</summary>
public static class Play
{
    static StringWriter output;
    static int mark;

    public static void Load(string scene)
    {
        Scenes.Register();
        Application.quitRequested = false;
        UnityEngine.Random.InitState(0);
        output = new StringWriter();
        mark = 0;
        Console.SetOut(output);
        Engine.Load(scene);
    }

    /// <summary>Starts a stage at the level and checkpoint given, with the hp stored there, and runs its first frame.</summary>
    public static PlayerController Start(string scene, int level = 0, int boss = 0, int hp = 1)
    {
        StartController.level = level;
        StartController.boss = boss;
        StartController.hp = hp;
        Load(scene);
        Feed("");
        return Get<PlayerController>();
    }

    public static void Feed(params string[] lines)
    {
        foreach (var line in lines) Program.Feed(line);
    }

    /// <summary>Feeds empty frames until the condition holds; fails past the limit.</summary>
    public static int Until(Func<bool> condition, int limit = 3000)
    {
        for (int frames = 0; frames < limit; frames++)
        {
            if (condition()) return frames;
            Program.Feed("");
        }
        throw new Exception("condition not met in " + limit + " frames");
    }

    /// <summary>What was printed since the last call.</summary>
    public static string Printed()
    {
        var text = output.ToString().Substring(mark);
        mark += text.Length;
        return text;
    }

    /// <summary>How many printed lines are exactly this one.</summary>
    public static int Count(string printed, string line) => printed.Split('\n').Count(l => l == line);

    public static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);
    public static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeSelf);
    public static T Get<T>() => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    public static string Text(string name) => Obj(name).GetComponent<Text>().text;
    public static float X(string name) => Obj(name).transform.position.x;
    public static string Scene() => SceneNames().LastOrDefault();
    static string[] SceneNames() => output.ToString().Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6).Trim()).ToArray();

    /// <summary>The 1-based index of the one gauge image shown, 0 when none is.</summary>
    public static int Gauge(string prefix) =>
        Enumerable.Range(1, 10).FirstOrDefault(i => Engine.objects.Any(o => o.name == prefix + " " + i && o.activeSelf));
}
