/*
 * Drives Appodeal ads for the game. Start makes this object the shared Instance, keeps it across
 * scene loads, initializes the SDK for interstitial, banner, skippable, non-skippable and rewarded
 * video, and registers the rewarded and banner listeners that pay the player. The show and hide
 * methods call the SDK directly and rely on that setup having run first.
 */
using UnityEngine;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdToAppDemoGUI : MonoBehaviour {
    public static AdToAppDemoGUI Instance { get; private set; }

    public void ShowBanner()
    {
        Appodeal.hide((int) AppodealAdType.Banner);
        Appodeal.show((int) AppodealAdType.Banner_Bottom);
    }

    public void RemoveBanner()
    {
        Appodeal.hide((int) AppodealAdType.Banner);
    }

    public void ShowVideo()
    {
        // Prefers the non-skippable video and tries the skippable one only when the first is not
        // loaded; when neither is loaded, an interstitial is shown instead of a video.
        if (Appodeal.isLoaded((int) AppodealAdType.NonSkippableVideo))
        {
            Appodeal.show((int) AppodealAdType.NonSkippableVideo);
        }
        else if (Appodeal.isLoaded((int) AppodealAdType.SkippableVideo))
        {
            Appodeal.show((int) AppodealAdType.SkippableVideo);
        }
        else
        {
            Appodeal.show((int) AppodealAdType.Interstitial);
        }
    }

    public void ShowRewarded()
    {
        // When no rewarded video is loaded, nothing is shown, so the rewarded listener gets no
        // finish event from this call.
        if (Appodeal.isLoaded((int) AppodealAdType.RewardedVideo))
        {
            Appodeal.show((int) AppodealAdType.RewardedVideo);
        }
    }

    void Start() 
    {
        Instance = this;
        DontDestroyOnLoad(this);
        string appKey = "YOUR_APPODEAL_APP_KEY";

        Appodeal.disableNetwork("mopub");

        // The skippable video type is confirmed before initialize is called with the list of ad
        // types.
        Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.SKIPPABLE_VIDEO | Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.REWARDED_VIDEO);

        // Listeners are set after initialization; the rewarded one pays on a finished video, and
        // the banner one pays on a click.
        Appodeal.setRewardedVideoCallbacks(new AppodealRewardedAdListener());
        Appodeal.setBannerCallbacks(new AppodealBannerListener());
    }
}
