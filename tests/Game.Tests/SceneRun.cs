using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the Scene program (examples/Scene, built beside the tests) in a fresh process, so the game's static state
/// (StartGame._isInitialized and the like) starts anew each time, as when the player starts the game.
/// </summary>
public static class SceneRun
{
    /// <summary>
    /// Feeds the player's commands (one a line) to a fresh run of the scene and returns what it printed.
    /// PlayerPrefs are kept in prefsFolder (a fresh temporary folder when null): pass the same folder again to start the game
    /// again on its saves. lang is the system language the game sees (LANG). programFolder holds the program (the tests' own
    /// folder when null).
    /// </summary>
    public static string Play(string commands, string prefsFolder = null, string lang = "en_US.UTF-8", string programFolder = null)
    {
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "Scene.dll")
        {
            WorkingDirectory = programFolder ?? AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.Environment[UnityEngine.Application.DataPathVariable] = prefsFolder ?? FreshFolder();
        start.Environment["LANG"] = lang;
        using (var process = Process.Start(start))
        {
            var output = process.StandardOutput.ReadToEndAsync();
            var errors = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(commands);
            process.StandardInput.Close();
            if (!process.WaitForExit(120000))
            {
                process.Kill(true);
                throw new TimeoutException("the scene did not end:\n" + output.Result);
            }
            return output.Result + errors.Result;
        }
    }

    /// <summary>
    /// A first start (English, consent accepted) played through the whole tutorial, then quit.
    /// </summary>
    public const string Tutorial = "click GreenButton\nclick Welcome/Play\nclick Row0\nclick Row0\nclick Left/group_136\nclick Right/group_137\n"
        + "click Left/element_182\nclick Right/element_192\nframes 200\nclick GreyButton\nclick Left/group_136\nclick Left/element_183 2\n"
        + "click GreyButton\nclick Tips\nclick TipCombination/Use\nquit\n";

    static string afterTutorial;

    /// <summary>A fresh copy of the saves the Tutorial leaves (played once a test run), for a start past the tutorial.</summary>
    public static string AfterTutorial()
    {
        if (afterTutorial == null)
        {
            var folder = FreshFolder();
            Play(Tutorial, folder);
            afterTutorial = folder;
        }
        var copy = FreshFolder();
        foreach (var file in Directory.GetFiles(afterTutorial)) File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
        return copy;
    }

    /// <summary>What a run printed, cut at each command: [0] is the start, [i] what the i-th command printed.</summary>
    public static string[] Steps(string output)
    {
        return ("\n" + output).Split(new[] { "\n> " }, StringSplitOptions.None);
    }

    public static string FreshFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}
