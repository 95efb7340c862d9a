using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The debug scripts (job 20), placed in the scene with the player's "add TYPE".</summary>
public class DebugScriptTests
{
    [Fact]
    public void TestCleanAllWipesTheSaves()
    {
        var folder = SceneRun.FreshFolder();
        var prefs = Path.Combine(folder, "PlayerPrefs.json");
        File.WriteAllText(prefs, "{\"Ints\":{\"MusicEnabled\":1},\"Strings\":{\"setting\":\"music:0;sound:0;\"}}");

        SceneRun.Play("add TestCleanAll\nquit\n", folder);

        var saved = File.ReadAllText(prefs);
        Assert.DoesNotContain("MusicEnabled", saved);
        Assert.DoesNotContain("setting", saved);
    }

    [Fact]
    public void TestV1WritesAnOlderVersionsSave()
    {
        var folder = SceneRun.FreshFolder();

        SceneRun.Play("add TestV1\nquit\n", folder);

        var saved = JObject.Parse(File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json")));
        Assert.Contains("\"id\":130", (string)saved["Strings"]["openedElements"]);
        Assert.Contains("nation.germany.unlock", (string)saved["Strings"]["storeData"]);
        Assert.Equal(1, (int)saved["Ints"]["tutorialCompleted"]);
    }
}
