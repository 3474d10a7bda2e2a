using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: loads a scene, then reads one frame per line from standard input and prints what a player would see.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.Load(args.Length > 0 ? args[0] : "Start_Scene");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Feed(line);
        PrintScreen();
    }

    /// <summary>One line is one frame with its words pressed; a leading number N holds them for N frames.</summary>
    public static void Feed(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        if (words.Length > 0 && int.TryParse(words[0], out frames)) words = words.Skip(1).ToArray();
        else frames = 1;
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Input.SetKeys(words, i == 0);
            Engine.Frame();
        }
    }

    public static void PrintScreen()
    {
        foreach (var o in Engine.objects.Where(o => o.activeSelf))
        {
            Console.WriteLine($"{o.name} {o.transform.position}");
            var text = o.GetComponent<Text>();
            if (text != null) Console.WriteLine("  text: " + text.text.Replace("\n", "\n        "));
            var camera = o.GetComponent<Camera>();
            if (camera != null) Console.WriteLine("  camera rect: " + camera.rect);
        }
    }
}
