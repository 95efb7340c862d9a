// The host's part: creates the objects of the game's first scene and runs the player loop on standard input.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    public static void Main()
    {
        var canvas = new GameObject("Canvas") { tag = Tags.RootCanvas };
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<UIDelegate>();

        new GameObject("AudioFxSound").AddComponent<AudioFxSound>();

        var music = new GameObject("AudioFxMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioFxMusic>();

        new GameObject("EventSystem").AddComponent<EventSystem>();

        new GameObject("StartGame").AddComponent<StartGame>();

        PlayerLoop.Run(Console.In);
    }
}
