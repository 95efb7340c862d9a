#pragma warning disable CS0649 // fields the stand-in wires
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player loop as the game leans on it: message order, coroutines on simulated time, wiring, copies, clicks, saves.</summary>
public class PlayerLoopTests
{
    static readonly List<string> log = new List<string>();

    class Probe : MonoBehaviour
    {
        public Text Label;
        bool updated;

        void Awake() { log.Add("Awake wired=" + (Label != null && Label.transform.parent == transform)); }
        void OnEnable() { log.Add("OnEnable"); }
        void OnDisable() { log.Add("OnDisable"); }
        void OnDestroy() { log.Add("OnDestroy"); }

        IEnumerator Start()
        {
            log.Add("Start");
            float started = Time.time;
            yield return Inner();
            log.Add("after inner " + Math.Round(Time.time - started, 2));
            yield return new WaitForEndOfFrame();
            log.Add("end of frame");
            StartCoroutine(Ticks());
        }

        IEnumerator Inner()
        {
            yield return new WaitForSeconds(1);
            log.Add("waited");
        }

        IEnumerator Ticks()
        {
            while (true)
            {
                log.Add("tick");
                yield return null;
            }
        }

        void Update()
        {
            if (!updated) log.Add("Update");
            updated = true;
        }
    }

    [Fact]
    public void MessagesAndCoroutinesRunInUnitysOrder()
    {
        log.Clear();
        var go = new GameObject("probe");
        go.AddComponent<Probe>();
        PlayerLoop.Frames(1);
        Assert.Equal(new[] { "Awake wired=True", "OnEnable", "Start", "Update" }, log);
        PlayerLoop.Frames(60);
        Assert.Equal(new[] { "waited", "after inner 1", "end of frame", "tick" }, log.GetRange(4, 4));
        go.SetActive(false);
        int count = log.Count;
        PlayerLoop.Frames(3);
        Assert.Equal(count, log.Count);
        Assert.Equal("OnDisable", log[count - 1]);
        go.SetActive(true);
        UnityEngine.Object.Destroy(go);
        Assert.False(go == null);
        PlayerLoop.Frames(1);
        Assert.True(go == null);
        Assert.Equal(new[] { "OnEnable", "OnDisable", "OnDestroy" }, log.GetRange(count, 3));
    }

    class Panel : MonoBehaviour
    {
        public Button Play;
        public Panel Self;
        public int clicks;

        void Awake() { Play.onClick.AddListener(() => clicks++); }
    }

    [Fact]
    public void CopiesKeepTheirOwnWiredChildrenAndClicksReachTheButton()
    {
        var original = new GameObject("panelA").AddComponent<Panel>();
        var copy = UnityEngine.Object.Instantiate(original);
        Assert.Null(original.Self);
        Assert.Same(copy.transform, copy.Play.transform.parent);
        copy.Play.gameObject.AddComponent<Text>();
        PlayerLoop.Command("click panelA(Clone)/Play");
        Assert.Equal((0, 1), (original.clicks, copy.clicks));
        copy.Play.interactable = false;
        PlayerLoop.Command("click panelA(Clone)/Play");
        Assert.Equal(1, copy.clicks);
        UnityEngine.Object.Destroy(original.gameObject);
        UnityEngine.Object.Destroy(copy.gameObject);
    }

    [Fact]
    public void PlayerPrefsSurviveARestart()
    {
        Environment.SetEnvironmentVariable(Application.DataPathVariable, SceneRun.FreshFolder());
        try
        {
            var first = FreshPrefs();
            first.GetMethod("SetInt").Invoke(null, new object[] { "hints", 3 });
            first.GetMethod("Save").Invoke(null, null);
            Assert.Equal(3, FreshPrefs().GetMethod("GetInt").Invoke(null, new object[] { "hints", 0 }));
        }
        finally { Environment.SetEnvironmentVariable(Application.DataPathVariable, null); }
    }

    /// <summary>PlayerPrefs as a freshly started program sees it.</summary>
    static Type FreshPrefs()
    {
        var context = new AssemblyLoadContext(null, true);
        return context.LoadFromAssemblyPath(typeof(PlayerPrefs).Assembly.Location).GetType("UnityEngine.PlayerPrefs");
    }

    [Fact]
    public void TheSceneRunsThePlayersCommands()
    {
        var output = SceneRun.Play("show\nquit\n");
        Assert.Contains("> show\nCanvas\n", output);
        Assert.DoesNotContain("Exception", output);
    }
}
