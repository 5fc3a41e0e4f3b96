// Stand-in for the Appodeal ad network: no network. Once initialize has been called, an ad type
// counts as loaded as soon as its callbacks are set; show of a loaded type calls its shown callback,
// and a rewarded video then also finishes (amount 1), closes and loads again. Each call prints "ad:".
using System;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    /// <summary>
    /// Decides load state only when callbacks are set: a listener set before initialize never sees
    /// its ad type load, unlike the real SDK, which loads after initialize whatever the order. A
    /// shown interstitial stays unloaded until its callbacks are set again, while banners and
    /// rewarded video stay loaded.
    /// </summary>
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int BANNER = 4;
        public const int BANNER_TOP = 16;
        public const int REWARDED_VIDEO = 128;
        /// <summary>Banner positions (bottom, top) that show also takes.</summary>
        const int ANY_BANNER = BANNER | 8 | BANNER_TOP;

        static bool initialized, interstitialLoaded, bannerLoaded, rewardedLoaded;
        static IInterstitialAdListener interstitial;
        static IBannerAdListener banner;
        static IRewardedVideoAdListener rewarded;

        static void Print(string call) => Console.WriteLine("ad: " + call);

        internal static void Reset() => initialized = interstitialLoaded = bannerLoaded = rewardedLoaded = false;

        public static void requestAndroidMPermissions(IPermissionGrantedListener listener)
        {
            Print("requestAndroidMPermissions");
            listener.writeExternalStorageResponse(0);
            listener.accessCoarseLocationResponse(0);
        }

        public static void disableLocationPermissionCheck() => Print("disableLocationPermissionCheck");

        public static void setTesting(bool test) => Print("setTesting " + test);

        public static void setSmartBanners(bool value) => Print("setSmartBanners " + value);

        public static void setBannerAnimation(bool value) => Print("setBannerAnimation " + value);

        public static void setBannerBackground(bool value) => Print("setBannerBackground " + value);

        public static void initialize(string appKey, int adTypes, bool hasConsent)
        {
            Print($"initialize {adTypes} consent {hasConsent}");
            initialized = true;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            Print("setInterstitialCallbacks");
            interstitial = listener;
            if (interstitialLoaded = initialized)
                listener.onInterstitialLoaded();
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            Print("setBannerCallbacks");
            banner = listener;
            if (bannerLoaded = initialized)
                listener.onBannerLoaded();
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            Print("setRewardedVideoCallbacks");
            rewarded = listener;
            if (rewardedLoaded = initialized)
                listener.onRewardedVideoLoaded();
        }

        public static bool show(int adTypes) => show(adTypes, "default");

        public static bool show(int adTypes, string placement)
        {
            Print($"show {adTypes} {placement}");
            if ((adTypes & INTERSTITIAL) != 0 && interstitialLoaded)
            {
                interstitialLoaded = false;
                interstitial.onInterstitialShown();
                return true;
            }
            if ((adTypes & REWARDED_VIDEO) != 0 && rewardedLoaded)
            {
                rewarded.onRewardedVideoShown();
                rewarded.onRewardedVideoFinished(1, placement);
                rewarded.onRewardedVideoClosed();
                rewarded.onRewardedVideoLoaded();
                return true;
            }
            if ((adTypes & ANY_BANNER) != 0 && bannerLoaded)
            {
                banner.onBannerShown();
                return true;
            }
            return false;
        }

        public static void hide(int adTypes) => Print("hide " + adTypes);
    }
}
