/*
 * Unity component that boots the app once and passes lifecycle events on to AppDelegate. Start
 * initializes the subsystems and builds the Flux store from a fresh AppState, thirteen reducers
 * and two middlewares. It then initializes Game and waits for
 * AppDelegate.ApplicationDidBecomeActive. Focus changes, quitting and the Escape key are forwarded
 * to AppDelegate for the life of the component.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using ru.cyvomex.tanks.utils;

public class StartGame : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every StartGame instance and kept across scene loads; it is set
    /// only at the end of Start.
    /// </summary>
    private static bool _isInitialized;

    private IEnumerator Start()
    {
        // Once startup has completed, any later StartGame instance skips the whole initialization.
        if(_isInitialized) yield break;

        // Flux.Init runs before CreateFluxState calls Flux.StoreCreator, and Game.Init runs only
        // after the store exists.
        Flux.Init();
        Jobs.Init();
        DOTween.Init();
        UtilLocale.Init();
        WwwDownloader.Init();
        AssetBundleManager.Init();

        CreateFluxState();

        Game.Init();

        yield return AppDelegate.ApplicationDidBecomeActive();

        _isInitialized = true;
    }

    static void CreateFluxState()
    {
        // Every sub-state starts as a new instance, so the store begins from default values.
        var appState = new AppState
        {
            Game = new GameState(),

            Broker = new BrokerState(),

            Nations = new NationsState(),

            Metrika = new MetrikaState(),

            Navigation = new NavigationState()
        };

        Flux.StoreCreator(
            appState,
            new IReducer<AppState>[]
            {
                new AssetsBundleReducer(),
                new NationReducer(),
                new NavigationReducer(),
                new GameReducer(),
                new HintsReducer(),
                new SettingsReducer(),
                new BrokerReducer(),
                new AwardReducer(),
                new NotifyReducer(),
                new SocialReducer(),
                new AchievementReducer(),
                new AdvertismentReducer(),
                new InternalReducer()
            },
            new IMiddleware[]
            {
                new DebuggerMiddleware(),
                new TutorialMiddleware()
            }
        );
    }
    
    void OnApplicationFocus(bool hasFocus)
    {
        // Unity reports both gaining and losing focus through this one callback, and each call
        // forwards exactly one of the two events.
        if (hasFocus)
        {
            AppDelegate.ApplicationWillEnterForeground();
        }
        else
        {
            AppDelegate.ApplicationWillEnterBackground(); 
        }
    }

    void OnApplicationQuit()
    {
        AppDelegate.ApplicationWillTerminate();
    }

    public void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding Escape sends one back
        // event. On Android the back button is reported as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AppDelegate.ApplicationBackButton();
        }
    }
}
