/*
 * Drives the Appodeal SDK so that watching an ad acts as a payment for a product. The constructor
 * configures and initializes the SDK and registers this object for interstitial and rewarded-video
 * callbacks. InitiateVideo and InitiateInterstitial record the product being claimed and show an
 * ad if one is ready. The ad callbacks then settle that claim through AppDelegate, reporting
 * success or failure on the main thread. Each settling handler clears the stored product before
 * posting, so a stored claim is settled at most once.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

using UnityEngine;

using UnityEngine.Purchasing;

public class AdsManager : IInterstitialAdListener, INonSkippableVideoAdListener, IRewardedVideoAdListener, IPermissionGrantedListener
{
	const string AppKey = "YOUR_APPODEAL_APP_KEY";

	/// <summary>
	/// The product whose ad-based purchase is pending. Null or empty means no claim, and the
	/// handlers that find it so only log.
	/// </summary>
	string _productId;

	public AdsManager()
	{
		Appodeal.requestAndroidMPermissions(this);
		Appodeal.setLogLevel(Appodeal.LogLevel.Verbose);
		var settings = new UserSettings().setAge(25).setGender(UserSettings.Gender.OTHER).setUserId("best_user_ever");

		Appodeal.disableNetwork("appnext");
		Appodeal.disableNetwork("amazon_ads", Appodeal.BANNER);

		Appodeal.disableLocationPermissionCheck();
		Appodeal.disableWriteExternalStoragePermissionCheck();
		Appodeal.setTriggerOnLoadedOnPrecache(Appodeal.INTERSTITIAL, true);
		Appodeal.setSmartBanners(true);
		Appodeal.setBannerAnimation(false);
		Appodeal.setTabletBanners(false);
		Appodeal.setBannerBackground(false);
		Appodeal.setChildDirectedTreatment(false);
		Appodeal.muteVideosIfCallsMuted(true);
		Appodeal.setAutoCache(Appodeal.INTERSTITIAL, true);
		// The three ad types are combined as bit flags, so one call initializes all of them.
		// Callback setters run after this call.
		Appodeal.initialize(AppKey, Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.REWARDED_VIDEO);
		Appodeal.setInterstitialCallbacks(this);
		Appodeal.setRewardedVideoCallbacks(this);

		Appodeal.setCustomRule("newBoolean", true);
		Appodeal.setCustomRule("newInt", 1234567890);
		Appodeal.setCustomRule("newDouble", 123.123456789);
		Appodeal.setCustomRule("newString", "newStringFromSDK");

		AppDelegate.OnApplicationWillEnterForeground += OnApplicationWillEnterForeground;
	}

	/// <summary>
	/// Resumes the SDK each time the application returns to the foreground.
	/// </summary>
	static void OnApplicationWillEnterForeground()
	{
		UnityEngine.Debug.Log("OnApplicationWillEnterForeground");
		Appodeal.onResume();
	}

	/// <summary>
	/// If no rewarded video can be shown, the failed-to-load handler is called at once. It reports
	/// ProductUnavailable for productId and clears the claim before false is returned.
	/// </summary>
	public bool InitiateVideo(string productId)
	{
		_productId = productId;

		if (Appodeal.canShow(Appodeal.REWARDED_VIDEO))
		{
			Appodeal.show(Appodeal.REWARDED_VIDEO);
			return true;
		}

		Debug.LogError("Cannot show reward video!");
		onRewardedVideoFailedToLoad();
		return false;
	}

	/// <summary>
	/// Only an interstitial that is loaded and not a precache is shown. Otherwise caching is
	/// requested and false is returned, but _productId stays set, so a later
	/// onInterstitialFailedToLoad can still report it as failed.
	/// </summary>
	public bool InitiateInterstitial(string productId)
	{
		_productId = productId;

		if (Appodeal.isLoaded(Appodeal.INTERSTITIAL) && !Appodeal.isPrecache(Appodeal.INTERSTITIAL))
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
			return true;
		}

		Appodeal.cache(Appodeal.INTERSTITIAL);
		return false;
	}

	public static bool IsCanShowADSVideo()
	{
		return Appodeal.canShow(Appodeal.REWARDED_VIDEO);
	}

	#region Interstitial callback handlers

	public void onInterstitialLoaded(bool isPrecache)
	{
		Debug.Log("Interstitial loaded");
	}

	public void onInterstitialFailedToLoad()
	{
		Debug.Log("Interstitial failed to load");
		if (string.IsNullOrEmpty(_productId))
			return;
		// The id is copied and the field cleared before the post, because the deferred lambda runs
		// later and must not see a newer claim or a cleared field.
		var savedProductId = _productId;
		_productId = null;
		Jobs.Main.RunOnMainThread(() =>
		{
			AppDelegate.ApplicationProcessPaymentFailed(PaymentProvider.Ads, savedProductId, PurchaseFailureReason.ProductUnavailable, "Ads failed to load");
		});
	}

	public void onInterstitialShown()
	{
		Debug.Log("Interstitial opened");
	}

	public void onInterstitialClicked()
	{
		Debug.Log("Interstitial clicked");
	}

	/// <summary>
	/// Closing an interstitial counts as a completed payment, whatever the user did while it was
	/// shown.
	/// </summary>
	public void onInterstitialClosed()
	{
		Debug.Log("Interstitial closed");
		if (string.IsNullOrEmpty(_productId))
			return;
		var savedProductId = _productId;
		_productId = null;
		Jobs.Main.RunOnMainThread(() =>
		{
			AppDelegate.ApplicationProcessPayment(PaymentProvider.Ads, savedProductId);
		});
	}

	#endregion

	#region NonSkippableVideo ad callback handlers

	public void onNonSkippableVideoLoaded()
	{
		Debug.Log("NonSkippable Video loaded");
	}

	public void onNonSkippableVideoFailedToLoad()
	{
		Debug.Log("NonSkippable Video failed to load");
		if (string.IsNullOrEmpty(_productId))
			return;
		var savedProductId = _productId;
		_productId = null;
		Jobs.Main.RunOnMainThread(() =>
		{
			AppDelegate.ApplicationProcessPaymentFailed(PaymentProvider.Ads, savedProductId, PurchaseFailureReason.ProductUnavailable, "Ads failed to load");
		});
	}

	public void onNonSkippableVideoShown()
	{
		Debug.Log("NonSkippable Video opened");
	}

	public void onNonSkippableVideoClosed(bool isFinished)
	{
		Debug.Log("NonSkippable Video, finished:" + isFinished);
		// An unfinished video returns early without clearing _productId, so the claim stays
		// pending.
		if (!isFinished)
			return;
		if (string.IsNullOrEmpty(_productId))
			return;
		var savedProductId = _productId;
		_productId = null;
		Jobs.Main.RunOnMainThread(() =>
		{
			AppDelegate.ApplicationProcessPayment(PaymentProvider.Ads, savedProductId);
		});
	}

	public void onNonSkippableVideoFinished()
	{
		Debug.Log("NonSkippable Video finished");
	}

	#endregion

	#region RewardedVideo callback handlers

	public void onRewardedVideoLoaded()
	{
		Debug.Log("Rewarded Video loaded");
	}

	public void onRewardedVideoFailedToLoad()
	{
		Debug.Log("Rewarded Video failed to load");
		if (string.IsNullOrEmpty(_productId))
			return;
		var savedProductId = _productId;
		_productId = null;
		Jobs.Main.RunOnMainThread(() =>
		{
			AppDelegate.ApplicationProcessPaymentFailed(PaymentProvider.Ads, savedProductId, PurchaseFailureReason.ProductUnavailable, "Ads failed to load");
		});
	}

	public void onRewardedVideoShown()
	{
		Debug.Log("Rewarded Video opened");
	}

	/// <summary>
	/// Unlike the non-skippable case, the claim is cleared whether or not the video finished, and
	/// the outcome is chosen in the posted lambda.
	/// </summary>
	public void onRewardedVideoClosed(bool isFinished)
	{
		Debug.Log("Rewarded Video closed, finished:" + isFinished);
		if (string.IsNullOrEmpty(_productId))
			return;
		var savedProductId = _productId;
		_productId = null;
		Jobs.Main.RunOnMainThread(() =>
		{
			// A video closed before its end earns nothing: the claim is settled as cancelled.
			if (isFinished)
				AppDelegate.ApplicationProcessPayment(PaymentProvider.Ads, savedProductId);
			else
				AppDelegate.ApplicationProcessPaymentFailed(PaymentProvider.Ads, savedProductId, PurchaseFailureReason.UserCancelled, "Video not finished");
		});
	}

	/// <summary>
	/// The reward amount and name are only logged; payment is settled in onRewardedVideoClosed.
	/// </summary>
	public void onRewardedVideoFinished(int amount, string name)
	{
		Debug.Log("Rewarded Video Reward: " + amount + " " + name);
	}

	#endregion

	#region Appodeal permissions callback handlers

	/// <summary>
	/// Per the log text, a result of 0 means the permission was granted and any other value means
	/// it was refused.
	/// </summary>
	public void writeExternalStorageResponse(int result)
	{
		Debug.Log(result == 0 ? "WRITE_EXTERNAL_STORAGE permission granted" : "WRITE_EXTERNAL_STORAGE permission grant refused");
	}

	public void accessCoarseLocationResponse(int result)
	{
		Debug.Log(result == 0 ? "ACCESS_COARSE_LOCATION permission granted" : "ACCESS_COARSE_LOCATION permission grant refused");
	}

	#endregion

}
