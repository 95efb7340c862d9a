// The host's part: creates the objects of the game's first scene and runs the player loop on standard input.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static void Main()
    {
        // Unity loads the game's scripts; the scene names its components by type.
        Assembly.Load("Game");

        var canvas = new GameObject("Canvas") { tag = "RootCanvas" };
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        canvas.AddComponent<Canvas>();
        Add(canvas, "UIDelegate");

        Add(new GameObject("AudioFxSound"), "AudioFxSound");

        var music = new GameObject("AudioFxMusic");
        music.AddComponent<AudioSource>();
        Add(music, "AudioFxMusic");

        new GameObject("EventSystem").AddComponent<EventSystem>();

        Add(new GameObject("StartGame"), "StartGame");

        PlayerLoop.Run(Console.In);
    }

    /// <summary>A script of the scene; one not in the build yet is left out.</summary>
    static void Add(GameObject go, string type)
    {
        var t = PlayerLoop.FindType(type);
        if (t != null && t.FullName == type) go.AddComponent(t);
    }
}
