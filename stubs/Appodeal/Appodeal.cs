// Stand-in for the Appodeal ads plugin (AppodealAds.Unity.*): no ad network here, so no ad ever
// loads: cache reports a failed load and canShow stays false. Only a test's own StandInLoad call
// loads one; show then plays it at once (shown, finished, closed) and it is used up.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
    }

    /// <summary>No non-skippable video plays here, so nothing is called back.</summary>
    public interface INonSkippableVideoAdListener
    {
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoClosed(bool isFinished);
        void onRewardedVideoFinished(int amount, string name);
    }

    /// <summary>No permission is asked for here, so nothing is called back.</summary>
    public interface IPermissionGrantedListener
    {
    }
}

namespace AppodealAds.Unity.Api
{
    public class UserSettings
    {
        public enum Gender
        {
            OTHER,
            MALE,
            FEMALE
        }

        /// <summary>
        /// The value is dropped in this stub, as are the values given to setGender and setUserId,
        /// whereas Appodeal hands them on to its ad networks.
        /// </summary>
        public UserSettings setAge(int age)
        {
            return this;
        }

        public UserSettings setGender(Gender gender)
        {
            return this;
        }

        public UserSettings setUserId(string id)
        {
            return this;
        }
    }

    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int BANNER = 4;
        public const int REWARDED_VIDEO = 128;
        public const int NON_SKIPPABLE_VIDEO = 256;

        public enum LogLevel
        {
            None,
            Debug,
            Verbose
        }

        private static int _loaded;
        private static IInterstitialAdListener _interstitial;
        private static IRewardedVideoAdListener _rewarded;

        public static void requestAndroidMPermissions(IPermissionGrantedListener listener) { }
        public static void setLogLevel(LogLevel level) { }
        public static void disableNetwork(string network) { }
        public static void disableNetwork(string network, int adTypes) { }
        public static void disableLocationPermissionCheck() { }
        public static void disableWriteExternalStoragePermissionCheck() { }
        public static void setTriggerOnLoadedOnPrecache(int adTypes, bool on) { }
        public static void setSmartBanners(bool on) { }
        public static void setBannerAnimation(bool on) { }
        public static void setTabletBanners(bool on) { }
        public static void setBannerBackground(bool on) { }
        public static void setChildDirectedTreatment(bool on) { }
        public static void muteVideosIfCallsMuted(bool on) { }
        public static void setAutoCache(int adTypes, bool on) { }
        public static void setCustomRule(string name, bool value) { }
        public static void setCustomRule(string name, int value) { }
        public static void setCustomRule(string name, double value) { }
        public static void setCustomRule(string name, string value) { }
        /// <summary>
        /// Nothing starts here, unlike Appodeal, whose initialize starts its SDK for the given ad
        /// types.
        /// </summary>
        public static void initialize(string appKey, int adTypes) { }
        public static void onResume() { }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            _interstitial = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            _rewarded = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            return (_loaded & adTypes) == adTypes;
        }

        public static bool canShow(int adTypes)
        {
            return isLoaded(adTypes);
        }

        /// <summary>
        /// Always false in this stub, whereas Appodeal reports whether the loaded ad of that type
        /// is a precache one.
        /// </summary>
        public static bool isPrecache(int adTypes)
        {
            return false;
        }

        /// <summary>
        /// A load is tried and fails, unless an ad is loaded already.
        /// </summary>
        public static void cache(int adTypes)
        {
            if (isLoaded(adTypes)) return;
            if (adTypes == INTERSTITIAL && _interstitial != null) _interstitial.onInterstitialFailedToLoad();
            if (adTypes == REWARDED_VIDEO && _rewarded != null) _rewarded.onRewardedVideoFailedToLoad();
        }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            _loaded &= ~adTypes;
            if (adTypes == INTERSTITIAL && _interstitial != null)
            {
                _interstitial.onInterstitialShown();
                _interstitial.onInterstitialClosed();
            }
            if (adTypes == REWARDED_VIDEO && _rewarded != null)
            {
                _rewarded.onRewardedVideoShown();
                _rewarded.onRewardedVideoFinished(1, "reward");
                _rewarded.onRewardedVideoClosed(true);
            }
            return true;
        }

        /// <summary>
        /// For tests: an ad of this type loads.
        /// </summary>
        public static void StandInLoad(int adTypes)
        {
            _loaded |= adTypes;
            if (adTypes == INTERSTITIAL && _interstitial != null) _interstitial.onInterstitialLoaded(false);
            if (adTypes == REWARDED_VIDEO && _rewarded != null) _rewarded.onRewardedVideoLoaded();
        }
    }
}
