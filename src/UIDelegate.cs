/*
 * Turns application-level events raised by AppDelegate into Flux actions passed to Main.Dispatch.
 * Awake wires the listeners. The ready listener is bound to this instance, while the others are
 * shared static delegates. When the application reports ready, the component builds the root
 * Window on its own Canvas and dispatches a Ready action. It then navigates to either the GDPR
 * splash screen or the ordinary splash screen.
 */
using ru.cyvomex.tanks.utils;
using DG.Tweening;
using UnityEngine;
using static Flux;


public class UIDelegate : MonoBehaviour
{
    /// <summary>
    /// Null until OnApplicationReady creates it from ScreenLayout.Window; it is then handed to the
    /// Create navigation action.
    /// </summary>
    [HideInInspector]
    public Window Window;
    /// <summary>
    /// Read from this GameObject's own Canvas component once the application becomes ready, not set
    /// from the inspector.
    /// </summary>
    [HideInInspector]
    public Canvas Canvas;

    #region Application listener
    /// <summary>
    /// Cached delegates shared by all instances, so the -= in Awake removes the very delegate an
    /// earlier Awake added.
    /// </summary>
    private static ApplicationTerminate terminateHandler;
    private static ApplicationBackButton backButtonHandler;
    private static ApplicationProcessPayment processPaymentHandler;
    private static ApplicationProcessPaymentFailed processPaymentFailedHandler;
    private static ApplicationStartDownloadBundle endDownloadBundleHandler;
    private static ApplicationStartDownloadBundle startDownloadBundleHandler;
    private static ApplicationProcessAchievement processAchievementHandler;



    private void   Awake()
    {
        // Unlike the static handlers, this subscription belongs to this instance and is undone in
        // OnDestroy; without that, a destroyed component would still be called when the
        // application becomes ready.
        AppDelegate.OnApplicationReady +=     OnApplicationReady;

        // Each handler is built only on first Awake; each Awake removes the same static delegate
        // before adding it, so each event dispatches once however many times Awake runs.
        if (terminateHandler == null)
        {
            terminateHandler = new ApplicationTerminate(OnApplicationTerminate);
        }
        AppDelegate.OnApplicationTerminate    -= terminateHandler;
        AppDelegate.OnApplicationTerminate    += terminateHandler;

        if (backButtonHandler == null)
        {
            backButtonHandler = new ApplicationBackButton(OnApplicationBackButton);
        }
        AppDelegate.OnApplicationBackButton   -= backButtonHandler;
        AppDelegate.OnApplicationBackButton   += backButtonHandler;

        if (processPaymentHandler == null)
        {
            processPaymentHandler = new ApplicationProcessPayment(OnApplicationProcessPayment);
        }
        AppDelegate.OnApplicationProcessPayment -= processPaymentHandler;
        AppDelegate.OnApplicationProcessPayment += processPaymentHandler;

        if (processPaymentFailedHandler == null)
        {
            processPaymentFailedHandler = new ApplicationProcessPaymentFailed(OnApplicationProcessPaymentFailed);
        }
        AppDelegate.OnApplicationProcessPaymentFailed -= processPaymentFailedHandler;
        AppDelegate.OnApplicationProcessPaymentFailed += processPaymentFailedHandler;

        if (endDownloadBundleHandler == null)
        {
            endDownloadBundleHandler = new ApplicationStartDownloadBundle(OnApplicationEndDownloadBundle);
        }
        AppDelegate.OnApplicationEndDownloadBundle -= endDownloadBundleHandler;
        AppDelegate.OnApplicationEndDownloadBundle += endDownloadBundleHandler;

        if (startDownloadBundleHandler == null)
        {
            startDownloadBundleHandler = new ApplicationStartDownloadBundle(OnApplicationStartDownloadBundle);
        }
        AppDelegate.OnApplicationStartDownloadBundle -= startDownloadBundleHandler;
        AppDelegate.OnApplicationStartDownloadBundle += startDownloadBundleHandler;

        if (processAchievementHandler== null)
        {
            processAchievementHandler = new ApplicationProcessAchievement(OnApplicationProcessAchievement);
        }
        AppDelegate.OnApplicationProcessAchievement -= processAchievementHandler;
        AppDelegate.OnApplicationProcessAchievement += processAchievementHandler;
    }

    private void OnDestroy()
    {
        AppDelegate.OnApplicationReady -= OnApplicationReady;
    }

    /// <summary>
    /// Each static handler below maps one AppDelegate event onto one dispatched action, copying the
    /// event arguments into the action's properties.
    /// </summary>
    static void OnApplicationProcessAchievement(Achievement achievement)
    {
        Main.Dispatch(
           new AchievementActions.Unlock() { Achievement = achievement }
       );

    }

    static void OnApplicationStartDownloadBundle(BundleTask task)
    {
        Main.Dispatch(
         new AssetsBundleActions.Start() { Task = task }
     );
    }

    static void OnApplicationEndDownloadBundle(BundleTask task)
    {
        Main.Dispatch(
         new AssetsBundleActions.End() { Task = task }
     );
    }

    /// <summary>
    /// The back button is turned into an animated Dismiss navigation action.
    /// </summary>
    static void OnApplicationBackButton()
    {
        Main.Dispatch(
            new NavigationActions.Dismiss() { Animate = true }
        );
    }

    /// <summary>
    /// Failure and success share the ProcessPayment action; here Success is false and the failure
    /// reason and message are filled in, while the success handler leaves them at their defaults.
    /// </summary>
    static void OnApplicationProcessPaymentFailed(PaymentProvider provider,string id, UnityEngine.Purchasing.PurchaseFailureReason  reason, string message)
    {
        Main.Dispatch(
            new BrokerActions.ProcessPayment() { PaymentId = id, Success = false, Provider = provider, ReasonFailed = reason, Message=message }
        );
    }

    static void OnApplicationProcessPayment(PaymentProvider provider,string id)
    {
        Main.Dispatch(
            new BrokerActions.ProcessPayment() { PaymentId = id, Success = true, Provider = provider }
        );
    }

    static void OnApplicationTerminate()
    {
    }

    /// <summary>
    /// Returns true only when Game.IsGDPDAllow is false and UtilLocale.IsSystemLanguageEn is true;
    /// for example, no permission with an English system language selects the GDPR splash. Every
    /// call also logs the system language.
    /// </summary>
    static private bool  ShouldViewGdprScreen()
    {
        UnityEngine.Debug.LogFormat("{0}", UnityEngine.Application.systemLanguage);
        return !Game.IsGDPDAllow() && UtilLocale.IsSystemLanguageEn();
    }

    void OnApplicationReady()
    {
        // Throws if no object carries the RootCanvas tag, because FindGameObjectWithTag then
        // returns null before .transform is read.
        var parent = GameObject.FindGameObjectWithTag(Tags.RootCanvas).transform;
        Canvas = GetComponent<Canvas>();

        // The Window has to exist before the Create action below, which carries it in its Window
        // property.
        Window = Factory.Create<Window>(ScreenLayout.Window);
        Window.MakeKeyAndVisible(Canvas, parent);

        // Ready is dispatched before the first navigation, so listeners see readiness before any
        // screen is created.
        Main.Dispatch(
            new NotifyActions.Ready()
        );

        ScreenTypes target = ShouldViewGdprScreen() ? ScreenTypes.SplashScreenGdpd : ScreenTypes.SplashScreen;

        Main.Dispatch(
            new NavigationActions.Create() { Animate = true, Window = Window, Target = target }
        );
    }
    #endregion
}
