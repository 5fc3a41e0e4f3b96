/*
 * Wraps the Appodeal SDK in one scene object that survives scene loads, configures interstitial,
 * banner and rewarded video ads, and reacts to their callbacks. Awake keeps a single static
 * instance, asks for Android permissions and calls Init at once only when the saved AdAsked flag
 * is set; otherwise Init waits for a call from other code. Init sets banner options, passes the
 * saved GDPR flag to initialize and registers this object as listener, so the show and hide
 * methods depend on it having run. Load and show callbacks keep isIntCached and isVideoCached
 * current, and a finished rewarded video calls RestartWith4Lifes on the scene's ScoreManger.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System;
public class AdsManger : MonoBehaviour, IInterstitialAdListener, IBannerAdListener, INonSkippableVideoAdListener, IRewardedVideoAdListener, IPermissionGrantedListener
{

    // your app key here 
    private static string appKey = "YOUR_APPODEAL_APP_KEY";

    private bool OnAndroid = false;
    /// <summary>
    /// Set true by either interstitial load callback and back to false when an interstitial is
    /// shown, so it reports whether one is ready.
    /// </summary>
    public bool isIntCached = false;
    /// <summary>
    /// Follows the same pattern for rewarded video: true after a load callback, false once the
    /// video is shown.
    /// </summary>
    public bool isVideoCached = false;

    public static AdsManger instance;
    /// <summary>
    /// Being static, this guard holds across scenes; it only turns true after every setup step
    /// succeeds, so a failed Init can be tried again.
    /// </summary>
    public static bool Initialized;

    private void Awake()
    {
        // Only the first AdsManger to wake stays, and DontDestroyOnLoad keeps its callbacks alive
        // when scenes change; a later one, from scene Start loaded again, removes itself.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        Logger("request Android Permissions");
        Appodeal.requestAndroidMPermissions(this);
        // With the flag unset, Awake initializes nothing and the SDK stays idle until Init is
        // called elsewhere.
        if (SaveLoad.GetBool("AdAsked") == true)
        {
            Logger("Ad Asked");
            Init();
        }
        

    }

    public void Init()
    {
        Logger("Try Initialized");
        if (Initialized == true)
            return;
        
        try
        {
            // disable ACCESS_COARSE_LOCATION request 
            Appodeal.disableLocationPermissionCheck();

            Appodeal.setTesting(false);

            Appodeal.setSmartBanners(false);
            Appodeal.setBannerAnimation(true);
            Appodeal.setBannerBackground(false);

            // Only interstitial, banner and rewarded video types are requested; the third argument
            // is the consent value, read from the saved GDPR flag.
            Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO, SaveLoad.GetBool("GDPR"));

            // If you are using Banner you should call setCallbacks method with IBannerAdListener interface parameter after initialization. 
            // This would allow you to receive notifications related to Banner ad events.
            Appodeal.setBannerCallbacks(this);

            // Registering this object routes interstitial and rewarded video events to the
            // handlers below, which keep the cached flags in step.
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);
            Initialized = true;
            Logger("Initialized");
        }
        catch (Exception e)
        {
            Logger(e.Message);
            Console.WriteLine(e);
            // Rethrowing after logging leaves Initialized false and passes the failure to the
            // caller, which from Awake aborts the rest of that method.
            throw;
        }
    }

    /// <summary>
    ///  Funtions for showing or hiding Banner, Intersiitial, RewardedVideo
    /// </summary>

    #region Show or hide

    public void Logger(string txt)
    {
    }

    public void showInterstitial()
    {
        Logger("show Interstitial");
        // The second argument is a placement name, which Appodeal uses to apply settings made for
        // that placement.
        Appodeal.show(Appodeal.INTERSTITIAL, "interstitial_button_click");
    }

    public void showRewardedVideo()
    {
        Logger("show RewardedVideo");
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }



    public void showBanner()
    {
        Logger("show showBanner");
        // The banner is shown at the top of the screen; hiding uses the general BANNER type rather
        // than the position constant.
        Appodeal.show(Appodeal.BANNER_TOP, "banner_button_click");
    }

    public void showInterstitialOrVideo()
    {
        Logger("show showInterstitialOrVideo");
        Appodeal.show(Appodeal.INTERSTITIAL);
    }
    public void hideBanner()
    {
        Logger("show hideBanner");
        Appodeal.hide(Appodeal.BANNER);
    }

    #endregion



    #region IBannerAd implementation

    public void onBannerLoaded()
    {
        Debug.Log("Banner loaded");
    }

    public void onBannerLoaded(bool isPrecache)
    {
    }

    public void onBannerFailedToLoad()
    {
        Debug.Log("Banner failed");
    }

    public void onBannerShown()
    {
        Debug.Log("Banner opened");
    }

    public void onBannerClicked()
    {
        Debug.Log("banner clicked");
    }

    public void onBannerExpired()
    {
    }

    #endregion



    #region IInterstitialAd implementation

    public void onInterstitialLoaded()
    {
        // Both load overloads set the same flag, so whichever one the SDK invokes marks the
        // interstitial as ready.
        isIntCached = true;
        Debug.Log("Interstitial loaded");
    }

    public void onInterstitialShown()
    {
        isIntCached = false;

        Debug.Log("Interstitial opened");
    }

    public void onInterstitialClicked()
    {
        Debug.Log("Interstitial clicked");
    }

    public void onInterstitialExpired()
    {
    }

    public void onInterstitialClosed()
    {
        Debug.Log("Interstitial closed");
    }

    public void onInterstitialLoaded(bool isPrecache)
    {
        isIntCached = true;
    }

    public void onInterstitialFailedToLoad()
    {
        Debug.Log("Interstitial failed");
    }

    #endregion



    #region ISkippableVideoAd implementation

    public void onSkippableVideoLoaded()
    {
        Debug.Log("Skippable Video loaded");
    }

    public void onSkippableVideoFailedToLoad()
    {
        Debug.Log("Skippable Video failed");
    }

    public void onSkippableVideoShown()
    {
        Debug.Log("Skippable Video opened");
    }

    public void onSkippableVideoClosed()
    {
        Debug.Log("Skippable Video closed");
    }

    public void onSkippableVideoFinished()
    {
        Debug.Log("Skippable Video finished");
    }



    #endregion

    #region INonSkippableVideoAd implementation

    public void onNonSkippableVideoLoaded()
    {
        Debug.Log("NonSkippable Video loaded");
    }

    public void onNonSkippableVideoLoaded(bool isPrecache)
    {
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        Debug.Log("NonSkippable Video failed");
    }

    public void onNonSkippableVideoShown()
    {
        Debug.Log("NonSkippable Video opened");
    }

    public void onNonSkippableVideoClosed()
    {
        Debug.Log("NonSkippable Video closed");
    }

    public void onNonSkippableVideoFinished()
    {
        // FindObjectOfType searches the loaded objects on every call; if no ScoreManger exists it
        // returns null and the call throws.
        FindObjectOfType<ScoreManger>().RestartWith4Lifes();
        Debug.Log("NonSkippable Video finished");
    }

    public void onNonSkippableVideoClosed(bool finished)
    {
    }

    public void onNonSkippableVideoExpired()
    {
    }

    #endregion

    #region IRewardedVideoAd implementation

    public void onRewardedVideoLoaded()
    {
        isVideoCached = true;
        Debug.Log("Rewarded Video loaded");
    }

    public void onRewardedVideoLoaded(bool precache)
    {
        isVideoCached = true;
    }

    public void onRewardedVideoFailedToLoad()
    {
        Debug.Log("Rewarded Video failed");
    }

    public void onRewardedVideoShown()
    {
        isVideoCached = false;
        Debug.Log("Rewarded Video opened");
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
    }

    public void onRewardedVideoClosed()
    {
        Debug.Log("Rewarded Video closed");
    }

    /// <summary>
    /// The reward is a restart with four lives; amount and name are only written to the log, not
    /// applied.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        FindObjectOfType<ScoreManger>().RestartWith4Lifes();
        Debug.Log("Rewarded Video Reward: " + amount + " " + name);
    }

    public void onRewardedVideoClosed(bool finished)
    {
    }

    public void onRewardedVideoExpired()
    {
    }

    #endregion



    #region IPermissionGrantedListener implementation

    public void writeExternalStorageResponse(int result)
    {
        // A result of 0 counts as granted; any other value is logged as refused.
        if (result == 0)
        {
            UnityEngine.Debug.Log("WRITE_EXTERNAL_STORAGE permission granted");
        }
        else
        {
            UnityEngine.Debug.Log("WRITE_EXTERNAL_STORAGE permission grant refused");
        }
    }

    public void accessCoarseLocationResponse(int result)
    {
        if (result == 0)
        {
            UnityEngine.Debug.Log("ACCESS_COARSE_LOCATION permission granted");
        }
        else
        {
            UnityEngine.Debug.Log("ACCESS_COARSE_LOCATION permission grant refused");
        }
    }

    #endregion
}
