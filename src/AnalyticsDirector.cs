/*
 * Sends one Unity Analytics custom event for each player action, such as taps, purchases,
 * starting, finishing or losing missions, and ad views. Each method sends an event with its own
 * name and attaches either no data or a single integer keyed by its argument name. Awake stores
 * the component as the shared Instance, so calls made through Instance before this object's Awake
 * runs find null.
 */
using UnityEngine;

using UnityEngine.Analytics;

using System.Collections.Generic;

public class AnalyticsDirector : MonoBehaviour {
    public static AnalyticsDirector Instance { get; private set; }

    /// <summary>
    /// Events with no details pass null as the data dictionary.
    /// </summary>
    public void TapOnMoreGames() {
        Analytics.CustomEvent("TapOnMoreGames", null);
    }
    public void TapOnVkontakte() {
        Analytics.CustomEvent("TapOnVkontakte", null);
    }
    /// <summary>
    /// A new one-entry dictionary is built on every call; for example, BuyWheel(3) sends event
    /// BuyWheel with wheelNum = 3.
    /// </summary>
    public void BuyWheel(int wheelNum) {
        Analytics.CustomEvent("BuyWheel", new Dictionary<string, object>() {
            {"wheelNum", wheelNum}
        });
    }
    /// <summary>
    /// The color purchase events all use the same colorNum key and differ only by event name, which
    /// tells which part was painted.
    /// </summary>
    public void BuyGlassColor(int colorNum) {
        Analytics.CustomEvent("BuyGlassColor", new Dictionary<string, object>() {
            {"colorNum", colorNum}
        });
    }
    public void BuyWheelColor(int colorNum) {
        Analytics.CustomEvent("BuyWheelColor", new Dictionary<string, object>() {
            {"colorNum", colorNum}
        });
    }
    public void BuyBodyColor(int colorNum) {
        Analytics.CustomEvent("BuyBodyColor", new Dictionary<string, object>() {
            {"colorNum", colorNum}
        });
    }
    public void BuyRearLightsColor(int colorNum) {
        Analytics.CustomEvent("BuyRearLightsColor", new Dictionary<string, object>() {
            {"colorNum", colorNum}
        });
    }

    public void BuyFrontLightsColor(int colorNum) {
        Analytics.CustomEvent("BuyFrontLightsColor", new Dictionary<string, object>() {
            {"colorNum", colorNum}
        });
    }

    /// <summary>
    /// Front and rear damper purchases are separate events sharing the dampNum key.
    /// </summary>
    public void BuyFrontDamp(int dampNum) {
        Analytics.CustomEvent("BuyFrontDamp", new Dictionary<string, object>() {
            {"dampNum", dampNum}
        });
    }
    public void BuyRearDamp(int dampNum) {
        Analytics.CustomEvent("BuyRearDamp", new Dictionary<string, object>() {
            {"dampNum", dampNum}
        });
    }
    /// <summary>
    /// Start, Done and Lose events of a racing mode all carry missionNum, so one mission can be
    /// traced across them.
    /// </summary>
    public void StartTimeRacing(int missionNum) {
        Analytics.CustomEvent("StartTimeRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    public void StartRadarRacing(int missionNum) {
        Analytics.CustomEvent("StartRadarRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    public void StartTrialRacing(int missionNum) {
        Analytics.CustomEvent("StartTrialRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    /// <summary>
    /// Free ride has no mission number, so its event carries no data.
    /// </summary>
    public void StartFreeRide() {
        Analytics.CustomEvent("StartFreeRide", null);
    }
    public void DoneTimeRacing(int missionNum) {
        Analytics.CustomEvent("DoneTimeRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    public void DoneRadarRacing(int missionNum) {
        Analytics.CustomEvent("DoneRadarRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    public void DoneTrialRacing(int missionNum) {
        Analytics.CustomEvent("DoneTrialRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    /// <summary>
    /// Lose events exist only for time and radar racing; trial racing has only Start and Done
    /// events.
    /// </summary>
    public void LoseTimeRacing(int missionNum) {
        Analytics.CustomEvent("LoseTimeRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    public void LoseRadarRacing(int missionNum) {
        Analytics.CustomEvent("LoseRadarRacing", new Dictionary<string, object>() {
            {"missionNum", missionNum}
        });
    }
    /// <summary>
    /// Sends the cash amount as given; for example, TryLuck(200) sends howMuchCashGot = 200.
    /// </summary>
    public void TryLuck(int howMuchCashGot) {
        Analytics.CustomEvent("TryLuck", new Dictionary<string, object>() {
            {"howMuchCashGot", howMuchCashGot}
        });
    }

    /// <summary>
    /// The two remove-ads events differ only by name, telling apart payment in game currency and in
    /// real money.
    /// </summary>
    public void RemoveAdsForVirtualCash() {
        Analytics.CustomEvent("RemoveAdsForVirtualCash", null);
    }
    public void RemoveAdsForRealCash() {
        Analytics.CustomEvent("RemoveAdsForRealCash", null);
    }

    public void ClickRateUs() {
        Analytics.CustomEvent("ClickRateUs", null);
    }

    public void WatchLongUnskippableVideo() {
        Analytics.CustomEvent("WatchLongUnskippableVideo", null);
    }
    public void WatchSkippableVideo() {
        Analytics.CustomEvent("WatchSkippableVideo", null);
    }

    /// <summary>
    /// The seconds value is sent as passed; how often this is called and what the count covers is
    /// decided by the caller.
    /// </summary>
    public void GameplayTick(int secondsOfGameplay) {
        Analytics.CustomEvent("GameplayTick", new Dictionary<string, object>() {
            {"secondsOfGameplay", secondsOfGameplay}
        });
    }

    /// <summary>
    /// Setting Instance in Awake lets other scripts reach it from their Start; a second
    /// AnalyticsDirector would replace the stored one.
    /// </summary>
    private void Awake() {
        Instance = this;
    }
}
