using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;


/// <summary>
/// Use this class to configure your application!
/// </summary>
public class AppDelegate
{
	/// <summary>
	/// Each event starts with a handler that cannot be removed, so raising it never hits a null
	/// delegate, even with no subscribers.
	/// </summary>
	public static event ApplicationBackButton OnApplicationBackButton = () => {};
	public static event ApplicationProcessPayment OnApplicationProcessPayment = (provider, id) => { Debug.Log("Purchase."); };
	public static event ApplicationProcessPaymentFailed OnApplicationProcessPaymentFailed = (provider, id, reason, message) => { Debug.Log("Purchase failed.");};
	public static event ApplicationReady OnApplicationReady = () => { Debug.Log("Application is ready."); };
	public static event ApplicationTerminate OnApplicationTerminate = () => { Debug.Log("Application is terminate."); };
	public static event ApplicationWillEnterBackground OnApplicationWillEnterBackground = () => { Debug.Log("Exit on Suspend."); };
	public static event ApplicationWillEnterForeground OnApplicationWillEnterForeground = () => { Debug.Log("Application is active."); };
	public static event ApplicationStartDownloadBundle OnApplicationStartDownloadBundle = product => {};
	/// <summary>
	/// Reuses the start delegate type because both events take the same single argument.
	/// </summary>
	public static event ApplicationStartDownloadBundle OnApplicationEndDownloadBundle = product => {};
	public static event ApplicationProcessAchievement OnApplicationProcessAchievement = achievement => {};

	/// <summary>
	/// Applications this  did become active.
	/// </summary>
	/// <returns>A IEnumerator type wrapper</returns>
	public static IEnumerator ApplicationDidBecomeActive()
	{
		// Each call adds new handlers, so calling this twice runs every handler twice per
		// download.
		AssetBundleManager.Main.OnStartDownload += ((BundleTask t) =>
		{
			ImagesController.Flush();
			OnApplicationStartDownloadBundle(t);
		});

		AssetBundleManager.Main.OnEndDownload += ((BundleTask t) =>
		{
			// The bundle is handed to ImagesController before listeners are notified, so they see
			// the new images.
			ImagesController.SetAssetBundle(t.AssetBundle);
			OnApplicationEndDownloadBundle(t);
		});

		OnApplicationReady();

		// This is an iterator, so nothing above runs until it is enumerated, for example by
		// StartCoroutine.
		yield break;
	}

	/// <summary>
	/// Applications the will enter foreground.
	/// </summary>
	public static void ApplicationWillEnterForeground()
	{
		OnApplicationWillEnterForeground();
	}

	/// <summary>
	/// Applications the will enter background.
	/// </summary>
	public static void ApplicationWillEnterBackground()
	{
		OnApplicationWillEnterBackground();
	}

	/// <summary>
	/// Applications the process payment.
	/// </summary>
	/// <param name="provider">Provider</param>
	/// <param name="id">Product Identifier</param>
	public static void ApplicationProcessPayment(PaymentProvider provider, string id)
	{
		// Handlers run synchronously on the caller's thread. AdsManager calls this through
		// Jobs.Main.
		OnApplicationProcessPayment(provider, id);
	}

	/// <summary>
	/// Applications the process payment failed.
	/// </summary>
	/// <param name="provider">Provider</param>
	/// <param name="id">Product Identifier</param>
	/// <param name="reason">Reason</param>
	/// <param name="message">Message</param>
	public static void ApplicationProcessPaymentFailed(PaymentProvider provider, string id, PurchaseFailureReason reason, string message)
	{
		OnApplicationProcessPaymentFailed(provider, id, reason, message);
	}

	/// <summary>
	/// Applications the process achievement.
	/// </summary>
	public static void ApplicationProcessAchievement(Achievement achievement)
	{
		OnApplicationProcessAchievement(achievement);
	}

	/// <summary>
	/// Applications the back button press.
	/// </summary>
	public static void ApplicationBackButton()
	{
		OnApplicationBackButton();
	}

	/// <summary>
	/// Applications the will terminate.
	/// </summary>
	public static void ApplicationWillTerminate()
	{
		OnApplicationTerminate();
	}
}
