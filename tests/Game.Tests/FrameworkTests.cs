/*
 * Tests drive the screen framework frame by frame through PlayerLoop, as the running game would.
 * Each test makes controllers with Create, mounts the root under a tagged canvas with Layers, then
 * starts coroutines on Jobs.Main, advances frames or sends click commands by object path, and
 * asserts on the hierarchy, the navigation stack and the static log. The Screen subclass writes
 * every lifecycle callback into that log, so the expected order of calls can be compared exactly.
 * Close destroys the canvas so the next test starts without the previous windows.
 */
#pragma warning disable CS0649 // fields the stand-in wires
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prinovio;
using ru.cyvomex.tanks.utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The screen framework as the screens use it: navigation, dialogs, texts in the current language, tables.</summary>
public class FrameworkTests
{
    /// <summary>
    /// Static, so it outlives each test instance; every test that reads it clears it first, and
    /// again between the phases it compares.
    /// </summary>
    static readonly List<string> log = new List<string>();

    /// <summary>Each test starts on the game begun on fresh saves, its language loaded: a screen loads its data when it is made.</summary>
    public FrameworkTests()
    {
        RulesTests.Start();
        // Runs for every test, so the language test below must put English back in its finally
        // block for the tests that follow.
        UtilLocale.Init();
    }

    /// <summary>
    /// Only DidLoad, WillAppear and DidDisappear call the base method; the other overrides replace
    /// the base behaviour entirely and just log.
    /// </summary>
    class Screen : ScreenController
    {
        public override IEnumerator DidLoad(object options)
        {
            log.Add(name + " DidLoad");
            // Adds a Text child before the base DidLoad runs, so the screen has content when the
            // framework lays it out.
            AddChild<Text>();
            return base.DidLoad(options);
        }

        public override void DidMove(IUiController toParentViewController) { log.Add(name + " DidMove"); }
        public override void WillAppear() { log.Add(name + " WillAppear"); base.WillAppear(); }
        public override void DidAppear() { log.Add(name + " DidAppear"); }
        public override void WillDisappear() { log.Add(name + " WillDisappear"); }
        public override void DidDisappear() { log.Add(name + " DidDisappear"); base.DidDisappear(); }
    }

    class Navigation : IState
    {
        /// <summary>
        /// Kept in the store's state so that PopOnDismiss can reach the controller to pop.
        /// </summary>
        public NavigationController Controller;
    }

    /// <summary>What NavigationReducer does with Dismiss above the root.</summary>
    class PopOnDismiss : IReducer<Navigation>
    {
        public void Handle(IAction action, IStore store, Navigation state)
        {
            // Any other action is ignored; the pop runs as a coroutine on the main jobs, carrying
            // the Dismiss action's own Animate flag.
            if (action is NavigationActions.Dismiss)
                Jobs.Main.StartCoroutineSequence(state.Controller.PopScreenController(((NavigationActions.Dismiss)action).Animate));
        }
    }

    /// <summary>As Factory makes a controller: added to a copy of its layout, then woken with its options.</summary>
    static T Create<T>(string name, object options = null) where T : ScreenController
    {
        // The GameObject name is what the log entries and click paths such as Confirm/Dimming
        // refer to.
        var controller = new GameObject(name).AddComponent<T>();
        controller.WakeUp(options);
        return controller;
    }

    /// <summary>The window on a 1080x1920 canvas, presenting the navigation layer with its root screen; the sounds loaded.</summary>
    static NavigationController Layers(ScreenController root)
    {
        // Find keeps a single sound object across the whole run; later tests reuse the first one
        // made.
        if (GameObject.Find("AudioFxSound") == null) new GameObject("AudioFxSound").AddComponent<AudioFxSound>();
        var canvas = new GameObject("Canvas") { tag = Tags.RootCanvas };
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
        var window = Create<Window>("Window");
        window.MakeKeyAndVisible(canvas.AddComponent<Canvas>(), canvas.transform);
        var navigation = Create<NavigationController>("Navigation");
        // The sequence presents the navigation layer first and pushes the root only after it.
        Jobs.Main.StartCoroutineSequence(window.Present(navigation), navigation.PushScreenController(root, animate: true));
        PlayerLoop.Frames(1);
        return navigation;
    }

    static void Close(NavigationController navigation)
    {
        // Destroying the canvas takes the window, the navigation layer and every screen under it;
        // the frame lets Unity's deferred destruction happen.
        Object.Destroy(navigation.Window.Canvas.gameObject);
        PlayerLoop.Frames(1);
    }

    [Fact]
    public void PushingAndPoppingRunTheLifecycleAndDestroyThePoppedScreen()
    {
        log.Clear();
        var main = Create<Screen>("Main");
        var navigation = Layers(main);
        var next = Create<Screen>("Next");
        Jobs.Main.StartCoroutine(navigation.PushScreenController(next, animate: true));
        // After 5 frames the animated push is still running, so Next has not appeared; 30 more
        // frames let it finish.
        PlayerLoop.Frames(5);
        Assert.DoesNotContain("Next DidAppear", log);
        PlayerLoop.Frames(30);
        Assert.Equal(new[]
        {
            "Main DidLoad", "Main DidMove", "Main WillAppear", "Main DidAppear", "Next DidLoad",
            "Next DidMove", "Main WillDisappear", "Next WillAppear", "Main DidDisappear", "Next DidAppear"
        }, log);
        // The stack lists the root first and the top screen last.
        Assert.Equal(new IUiController[] { main, next }, navigation.Stack);
        // The covered screen's Wrapper is switched off while another screen is on top.
        Assert.False(main.Outlets.Wrapper.gameObject.activeInHierarchy);

        log.Clear();
        Jobs.Main.StartCoroutine(navigation.PopScreenController(true));
        PlayerLoop.Frames(30);
        Assert.Equal(new[] { "Next WillDisappear", "Main WillAppear", "Next DidDisappear", "Main DidAppear" }, log);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this proves the
        // popped screen was destroyed.
        Assert.True(next == null);
        Assert.True(navigation.IsTopLevel);
        Assert.True(main.Outlets.Wrapper.gameObject.activeInHierarchy);
        Close(navigation);
    }

    [Fact]
    public void ADialogKeepsTheScreenBeneathAndClosesOnADimmingTapOnlyWhenAllowed()
    {
        log.Clear();
        var main = Create<Screen>("Main");
        var navigation = Layers(main);
        // With PopOnDismiss installed, a Dismiss action from a dialog pops the top controller.
        Flux.StoreCreator(new Navigation { Controller = navigation }, new IReducer<Navigation>[] { new PopOnDismiss() }, new IMiddleware[0]);
        var answered = false;
        var confirm = Create<ConfirmMessageDialogController>("Confirm", new ConfirmMessageDialogController.Options
        {
            Message = "@dialog.confirm.quit", ShowCancel = true, AnswerYes = () => answered = true
        });
        Jobs.Main.StartCoroutine(navigation.PushScreenController(confirm));
        PlayerLoop.Frames(30);
        log.Clear();
        // After a dimming tap and the grey button the dialog still exists while AnswerYes has run;
        // only the green button then removes it.
        PlayerLoop.Command("click Confirm/Dimming");
        PlayerLoop.Command("click Confirm/Wrapper/ButtonToolbar/GreyButton");
        Assert.Equal((false, true), (confirm == null, answered));
        PlayerLoop.Command("click Confirm/Wrapper/ButtonToolbar/GreenButton");
        Assert.True(confirm == null);

        var alert = Create<AlertMessageDialogController>("Alert", new AlertMessageDialogController.Options { Message = "@dialog.ads.failed" });
        Jobs.Main.StartCoroutine(navigation.PushScreenController(alert));
        // No frames pass between the push and the tap, yet the alert closes on its dimming.
        PlayerLoop.Command("click Alert/Dimming");
        Assert.True(alert == null);
        // The empty log shows that Main received no lifecycle call through both dialogs.
        Assert.Empty(log);
        Assert.True(main.Outlets.Wrapper.gameObject.activeInHierarchy);
        Assert.Equal(new IUiController[] { main }, navigation.Stack);
        Close(navigation);
    }

    [Fact]
    public void AKeyShowsTheLanguageFilesTextAndFollowsALanguageChange()
    {
        try
        {
            UtilLocale.Instance.SetLocale("en");
            var title = new GameObject("Title").AddComponent<Text>();
            title.SetText("@screen.help.title");
            var count = new GameObject("Count").AddComponent<Text>();
            // A plain format string with arguments, no key, so a language change leaves it as it
            // is.
            count.SetFormat("{0}/{1}", 12, 40);
            Assert.Equal(("Rules", "12/40"), (title.text, count.text));

            UtilLocale.Instance.SetLocale("ru");
            Assert.Equal(("Правила", "12/40"), (title.text, count.text));
            // Localized fills the translated text's placeholders with 5 and 75.
            Assert.Equal("Открыто 5 из 75 элементов, нужных для бесплатного открытия.", "@nations.need.elements".Localized(5, 75));
            Object.Destroy(title.gameObject);
            Object.Destroy(count.gameObject);
        }
        finally
        {
            UtilLocale.Instance.SetLocale("en");
        }
    }

    /// <summary>As the Achievements screen lists the achievements.</summary>
    class Achievements : ScreenController
    {
        public Achievement Selected;

        public override IEnumerator DidLoad(object options)
        {
            // The tapped row's achievement reaches Selected through this callback.
            AddChild<AchievementsTable>().SetOnSelected(achievement => Selected = achievement);
            return base.DidLoad(options);
        }
    }

    [Fact]
    public void ATableShowsTheRowsInViewReusesCellsAndReportsTheTappedRow()
    {
        var screen = Create<Achievements>("Achievements");
        var navigation = Layers(screen);
        var table = screen.GetChild<AchievementsTable>();
        // The canvas is 1920 high, so a height delta of −1500 leaves 1920−1500=420 in view.
        table.GetComponent<RectTransform>().sizeDelta = new Vector2(0, -1500);
        table.ReloadData();
        // A header row (44 high), the 4 achievements (113 each), a footer row (94); 420 in view.
        Assert.Equal(new[] { true, true, true, true, true, false }, Enumerable.Range(0, 6).Select(row => table.GetCellAtRow(row) != null));
        Assert.Equal("@screen.achievement.title".Localized() + " 0/4", ((AchievementCellHeader)table.GetCellAtRow(0)).Text.text);

        // The content is 44+4×113+94=590 high, and the rows then in view match an offset of
        // 590−420=170, so 1000 stops at the end.
        table.ScrollY = 1000;
        Assert.Equal(new[] { false, false, true, true, true, true }, Enumerable.Range(0, 6).Select(row => table.GetCellAtRow(row) != null));
        // AchievementCell components, inactive ones included, number five after the scroll.
        Assert.Equal(4, table.GetComponentsInChildren<AchievementCell>(true).Length - 1);

        PlayerLoop.Command("click Achievements/Wrapper/Body/AchievementsTable/Content/Row3");
        Assert.Equal(4, screen.Selected.id);
        Close(navigation);
    }

    /// <summary>A pager's data source of two keyed pages.</summary>
    class TwoPages : IPagerDataSource
    {
        readonly Text[] pages = {new GameObject("First").AddComponent<Text>(), new GameObject("Second").AddComponent<Text>()};

        public int NumberOfPagesInPager(Pager pager) { return pages.Length; }
        public string GetPageKeyCode(Pager pager, int index) { return pages[index].name; }
        public MonoBehaviour GetCellForPager(Pager pager, int index) { return pages[index]; }
    }

    [Fact]
    public void APagerTakesEachPageOfItsDataSourceOnce()
    {
        var pager = new GameObject("Pager").AddComponent<Pager>();
        pager.DataSource = new TwoPages();
        pager.ReloadData();
        // The last index is the page count less one, so 1 for two pages.
        Assert.Equal(1, pager.GetLastIndex());
        // Each key is the name of the GameObject holding that page's Text.
        Assert.Equal(new[] {"First", "Second"}, pager.GetKeyCodes());
        Object.Destroy(pager.gameObject);
    }
}
