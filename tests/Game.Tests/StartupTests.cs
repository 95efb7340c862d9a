/*
 * Start-up tests that play newline-separated command scripts through SceneRun.Play, in a fresh or
 * post-tutorial folder and optionally under a system locale and a copied program directory.
 * SceneRun.Steps splits the output so that steps[0] is the start-up and steps[n] the output of the
 * n-th command. Assertions read the printed scene tree, the names of dispatched actions and the
 * files the run leaves in its folder. The last test instead works on Unity objects in this
 * process.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The game's start, the consent and Main screens and the back button, through the Scene program.</summary>
public class StartupTests
{
    [Fact]
    public void AFirstStartDownloadsTheUssrBundleOnTheLoadingScreenThenShowsTheMainScreenWithThreeOfEachHint()
    {
        var folder = SceneRun.FreshFolder();
        // Under the Russian locale a first start downloads the ussr bundle and records it in
        // caching.txt.
        var steps = SceneRun.Steps(SceneRun.Play("show\nquit\n", folder, "ru_RU.UTF-8"));
        Assert.Matches(@"NationActions\+Download\n.*AssetsBundleActions\+Start\n.*AssetsBundleActions\+End\n.*NavigationActions\+ReadyGame", steps[0]);
        Assert.Contains("ussr", File.ReadAllText(Path.Combine(folder, "caching.txt")));
        Assert.Contains("    NavigationController\n      MainScreenController\n", steps[1]);
        Assert.DoesNotContain("Loading", steps[1]);
        // PlayerPrefs.json holds JSON inside strings, so the key quotes appear escaped; three
        // Balance entries of 3 are expected.
        Assert.Equal(3, Regex.Matches(File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")), @"\\""Balance\\"":3,").Count);
    }

    [Fact]
    public void AFailedDownloadOfTheUssrBundleOffersRetryOrExit()
    {
        var program = SceneRun.FreshFolder();
        // The whole program directory is copied, so deleting the bundle affects only this run.
        foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(program, Path.GetRelativePath(AppContext.BaseDirectory, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        File.Delete(Path.Combine(program, "Resources", "Bundles", "ussr"));
        // GreyButton retries the download and GreenButton exits. After exiting, the trailing show
        // yields no step, so there are five steps: the start-up and four commands.
        var steps = SceneRun.Steps(SceneRun.Play("show\nclick GreyButton\nshow\nclick GreenButton\nshow\n", null, "ru_RU.UTF-8", program));
        Assert.Matches("LoadingScreenController\n(.*\n){3} *ConfirmMessageDialogController\n", steps[1]);
        Assert.Contains("AssetsBundleActions+Start", steps[2]);
        Assert.Contains("ConfirmMessageDialogController", steps[3]);
        Assert.Contains("Application is terminate.", steps[4]);
        Assert.Equal(5, steps.Length);
    }

    [Fact]
    public void WithAnEnglishSystemAndNoConsentTheConsentScreenComesFirstAndAnAcceptIsKept()
    {
        var folder = SceneRun.FreshFolder();
        // No locale is given, so the run has an English system: step 2 opens the privacy page and
        // step 3 accepts.
        var steps = SceneRun.Steps(SceneRun.Play("show\nclick GreyButton\nclick GreenButton\nshow\n", folder));
        Assert.Contains("GdprScreenController", steps[1]);
        Assert.Contains("OpenURL https://game.example/privacy", steps[2]);
        Assert.Contains("InternalActions+AllowGDPR", steps[3]);
        Assert.Contains("      MainScreenController\n", steps[4]);

        // A second run in the same folder finds the kept consent and goes straight to the Main
        // screen.
        steps = SceneRun.Steps(SceneRun.Play("show\n", folder));
        Assert.DoesNotContain("Gdpr", steps[1]);
        Assert.Contains("      MainScreenController\n", steps[1]);
    }

    [Fact]
    public void TheMainScreensPlayPushesTheNationsAndItsSettingsPresentsTheSettingsDialog()
    {
        // Step 3 shows the settings dialog above Main, and step 6 shows it dismissed with the
        // Nations screen pushed.
        var steps = SceneRun.Steps(SceneRun.Play("show\nclick Welcome/Settings\nshow\nclick GreenButton\nclick Welcome/Play\nshow\n",
            SceneRun.AfterTutorial()));
        Assert.Contains("            Welcome\n              Play [button]\n              Settings [button]\n", steps[1]);
        Assert.Contains("      MainScreenController\n        Wrapper", steps[3]);
        Assert.Contains("      SettingsDialogController\n", steps[3]);
        Assert.DoesNotContain("SettingsDialogController", steps[6]);
        Assert.Contains("      MainScreenController\n      NationsScreenController\n", steps[6]);
    }

    [Fact]
    public void TheBackButtonPopsTheTopScreenAndAtTheRootAsksToQuit()
    {
        // Step 3 shows the first escape popping the Nations screen, and step 5 shows the second
        // asking to quit. GreyButton quits, and the trailing show yields no step, which makes
        // seven.
        var steps = SceneRun.Steps(SceneRun.Play("click Welcome/Play\nkey escape\nshow\nkey escape\nshow\nclick GreyButton\nshow\n",
            SceneRun.AfterTutorial()));
        Assert.DoesNotContain("NationsScreenController", steps[3]);
        Assert.Contains("ConfirmMessageDialogController", steps[5]);
        Assert.Contains("Message \"Quit the game?\"", steps[5]);
        Assert.Contains("Application is terminate.", steps[6]);
        Assert.Equal(7, steps.Length);
    }

    [Fact]
    public void ASecondUIDelegateLeavesOneDismissABackButtonPress()
    {
        // Despite the added second UIDelegate, step 3 must contain exactly one Dismiss, and Main
        // is then shown with no quit prompt.
        var steps = SceneRun.Steps(SceneRun.Play("add UIDelegate\nclick Welcome/Play\nkey escape\nshow\n", SceneRun.AfterTutorial()));
        Assert.Single(Regex.Matches(steps[3], @"NavigationActions\+Dismiss"));
        Assert.Contains("      MainScreenController\n", steps[4]);
        Assert.DoesNotContain("ConfirmMessageDialogController", steps[4]);
    }

    [Fact]
    public void ADestroyedUIDelegateNoLongerAnswersTheReadyEvent()
    {
        // The bundle manager is initialised before the delegate is created.
        AssetBundleManager.Init();
        var destroyed = new UnityEngine.GameObject("UIDelegate").AddComponent<UIDelegate>();
        UnityEngine.Object.Destroy(destroyed.gameObject);
        // Destroy takes effect at the end of the frame, so one frame is run before the event is
        // raised.
        UnityEngine.PlayerLoop.Frames(1);
        // MoveNext runs the coroutine only up to its first yield.
        AppDelegate.ApplicationDidBecomeActive().MoveNext();
        // Window stays null, showing that the destroyed delegate did not handle the event.
        Assert.Null(destroyed.Window);
    }
}
