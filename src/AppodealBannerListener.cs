/*
 * Receives Appodeal banner events and logs each one; a click also pays a reward through whichever
 * game director is present.
 */
using UnityEngine;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AppodealBannerListener : IBannerAdListener {
    public void onBannerLoaded () {
        Debug.Log ("onBannerLoaded");
    }

    public void onBannerFailedToLoad () {
        Debug.Log ("onBannerFailedToLoad");
    }

    public void onBannerShown () {
        Debug.Log ("onBannerShown");
    }

    public void onBannerClicked () {
        Debug.Log ("onBannerClicked");
        // The garage director is checked first, then the menus director, so exactly one reward
        // path runs; with neither present, 50 cash goes straight to the persistent player data.
        if (NewGarageDirector.Instance != null) {
            NewGarageDirector.Instance.SDKRewardBanner();
        }
        else if (GameMenusDirectorScript.Instance != null) {
            GameMenusDirectorScript.Instance.SDKRewardBanner();
        }
        else {
            NewPersistentPlayerData.Instance.RewardPlayerWithCash(50);
        }
    }
}
