/*
 * Receives Appodeal rewarded-video events and logs them; when a video finishes, it asks the
 * present directors to reward the player and ignores the amount and name that the SDK reports.
 */
using UnityEngine;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AppodealRewardedAdListener : IRewardedVideoAdListener {
    public void onRewardedVideoFinished(int amount, string name) {
        Debug.Log ("onRewardedVideoFinished");
        if (NewGarageDirector.Instance != null) {
            NewGarageDirector.Instance.SDKRewardAd();
        }
        // This is not an else branch, so both directors are called when both exist; when neither
        // exists, no reward is given.
        if (GameMenusDirectorScript.Instance != null) {
            GameMenusDirectorScript.Instance.SDKRewardAd();
        }
    }

    public void onRewardedVideoLoaded () {
        Debug.Log ("onRewardedVideoLoaded");
    }

    public void onRewardedVideoFailedToLoad () {
        Debug.Log ("onRewardedVideoFailedToLoad");
    }

    public void onRewardedVideoShown () {
        Debug.Log ("onRewardedVideoShown");
    }

    public void onRewardedVideoClosed () {
        Debug.Log ("onRewardedVideoClosed");
    }
}
