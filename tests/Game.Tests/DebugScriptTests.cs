using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The debug scripts (job 20), placed in the scene with the player's "add TYPE"; TestOpenUssr's test is JobsTests' free nation.</summary>
public class DebugScriptTests
{
    static JObject Saves(string folder)
    {
        return JObject.Parse(File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
    }

    [Fact]
    public void TestOpenGermanyOpensGermanysElements()
    {
        // An older version's save with one German element: the first start converts it and unlocks Germany's basics.
        var folder = SceneRun.FreshFolder();
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), new JObject
        {
            ["Ints"] = new JObject(),
            ["Strings"] = new JObject { ["openedElements"] = "[{\"id\":878,\"groups\":[{\"id\":888,\"el\":[{\"id\":892,\"date\":\"1\"}]}]}]" }
        }.ToString());

        SceneRun.Play("add TestOpenGermany\nquit\n", folder);

        var history = JObject.Parse((string)Saves(folder)["Strings"]["tanks.history"]);
        Assert.Contains(979, history["Transactions"].Select(t => (int)t["Element"]));
    }

    [Fact]
    public void TestNotifyShowsANotificationForAnUnlockedAchievement()
    {
        var steps = SceneRun.Steps(SceneRun.Play("add TestNotify\nshow\n", SceneRun.AfterTutorial()));
        Assert.Contains("Title \"Gunsmith\"", steps[2]);
    }

    [Fact]
    public void TestCleanAllWipesTheSaves()
    {
        var folder = SceneRun.FreshFolder();
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), "{\"Ints\":{\"MusicEnabled\":1},\"Strings\":{\"setting\":\"music:0;sound:0;\"}}");

        SceneRun.Play("add TestCleanAll\nquit\n", folder);

        // The game writes its own containers again when it quits; the keys it does not keep are gone.
        var saved = Saves(folder);
        Assert.Null(saved["Ints"]["MusicEnabled"]);
        Assert.Null(saved["Strings"]["setting"]);
    }

    [Fact]
    public void TestV1WritesAnOlderVersionsSave()
    {
        var folder = SceneRun.FreshFolder();

        SceneRun.Play("add TestV1\nquit\n", folder);

        var saved = Saves(folder);
        Assert.Contains("\"id\":130", (string)saved["Strings"]["openedElements"]);
        Assert.Contains("nation.germany.unlock", (string)saved["Strings"]["storeData"]);
        Assert.Equal(1, (int)saved["Ints"]["tutorialCompleted"]);
    }
}
