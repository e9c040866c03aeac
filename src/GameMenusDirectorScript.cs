/*
 * Drives the in-game menus and ads: it shows and hides the pause menu, the in-app shop and the
 * prize-box screen, and counts down a timer in Update that raises an ad notifier whose shrinking
 * bar ends in a skippable video. Rewarded videos share one reward callback, SDKRewardAd, which
 * decides what to grant from unskippableAdsTrigger. Callers must therefore set that code through
 * PlayRewardedAd, PlayPrizeBoxAd, IneedToTakeSecondChance or IneedToDropFewSeconds before the
 * video finishes. Awake registers the static Instance and caches the bar size, and Start shows the
 * banner only while ads are on. Every cash change is followed by rewriting cashIndicatorText from
 * the stored balance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameMenusDirectorScript : MonoBehaviour {
  /// <summary>
  /// Assigned in Awake, so other scripts reach this director only after it has awoken; if several
  /// exist, the last one to awake wins.
  /// </summary>
  public static GameMenusDirectorScript Instance {
    get;
    private set;
  }

  /// <summary>
  /// At 80 pixels per second, a bar 240 pixels wide empties after 3 seconds of unpaused play.
  /// </summary>
  private float adNotifierIndicatorReduceSpeed = 80f; //bar reduce speed in pixels per second

  /// <summary>
  /// Interval between notifiers after the first one. Awake starts the countdown at 60 seconds
  /// instead, so the first notifier comes after 60 seconds of counted play and each later one 120
  /// seconds after the previous.
  /// </summary>
  private float adsEverySecs = 120f;
  //----------INTRO----------
  public Text cashIndicatorText;
  public GameObject loadingContainer;
  public GameObject pauseMenuContainer; //pause menu interface
  public GameObject inappShopContainer; //inapp shop interface
  public GameObject cashContainer; //money left indicator interface
  public GameObject adNotifierContainer; //ad notificator interface
  public Image adNotifierIndicator; //reducing bar object
  public Text adNotifierTitle; //just the ad notifier title
  public GameObject removeAdsButton; //remove ads button
  public GameObject prizeBoxButton;
  public GameObject surprizeContainer;
  public GameObject prizeBox;
  public GameObject prize1;
  public GameObject prize2;
  public GameObject prize3;
  public GameObject prize4;
  public GameObject prize5;
  public GameObject prize6;
  public GameObject briefingContainer;
  public GameObject controlsContainer;
  public GameObject controlsHitsContainer;

  /// <summary>
  /// Captured once in Awake so that every run of ReduceAdNotifierIndicator restores the full bar
  /// before shrinking it again.
  /// </summary>
  private Vector2 adNotifierIndicatorOriginalSize; //original reducible bar width and height
  /// <summary>
  /// Decreases only in frames where all of Update's conditions hold, so paused time and time spent
  /// in the pause menu are not counted.
  /// </summary>
  private float adsTimer;
  //----------END OF INTRO----------
  public GameObject respawnNeedToWatchAdImage;

  /// <summary>
  /// Respawns left before the next press requires a rewarded ad; it starts at freeRespawnsMax and
  /// PressRespawnButton counts it down.
  /// </summary>
  private int freeRespawnsCount;
  private int freeRespawnsMax = 10;
  public GameObject socialButtonsContainer;
  public GameObject speedometrContainer;

  //if 'Pause' button pressed during ad notifier
  bool isPaused;
  /// <summary>
  /// Selects what SDKRewardAd grants: 0 gives cash, 2 opens the prize box, 3 gives a second chance
  /// and 4 drops seconds; 1 grants nothing. The value stays until the next setter runs, so a reward
  /// always uses whichever code was set last.
  /// </summary>
  int unskippableAdsTrigger;

  /// <summary>
  /// The ad timer in Update runs only while this is set; it also needs no pause, a closed pause
  /// menu and ads not removed.
  /// </summary>
  public bool showInGameAds;

  /// <summary>
  /// Showing the menu also shows the cash and social containers and pauses the car through
  /// GameplayDirector. While pauseMenuContainer is active, both the ad timer and the notifier bar
  /// stand still.
  /// </summary>
  public void SetPauseMenuVisible(bool value) {
    //Components visibility
    pauseMenuContainer.SetActive(value);
    cashContainer.SetActive(value);
    socialButtonsContainer.SetActive(value);

    //gameplay
    GameplayDirector.Instance.SetGameplayPause(value);

    //sound
    if (value) {
      AudioSourceObject.instance.PlayClickForwardSound();
    } else {
      AudioSourceObject.instance.PlayClickBackSound();
    }
  }

  /// <summary>
  /// Halts the Update ad timer and the bar's shrink loop without hiding anything; UnpauseAds lets
  /// both resume from where they stopped.
  /// </summary>
  public void PauseAds() {
    isPaused = true;
  }

  public void UnpauseAds() {
    isPaused = false;
  }

  public void SetInAppShopVisible(bool value) {
    inappShopContainer.SetActive(value);

    //sound
    if (value) {
      AudioSourceObject.instance.PlayClickForwardSound();
    } else {
      AudioSourceObject.instance.PlayClickBackSound();
    }

  }

  /// <summary>
  /// Starting the coroutine by its string name lets StopCoroutine with the same string end it.
  /// Hiding the notifier does not stop the coroutine.
  /// </summary>
  public void SetAdsNotifierVisible(bool value) {
    adNotifierContainer.SetActive(value);

    if (value) {
      StartCoroutine("ReduceAdNotifierIndicator");

      AudioSourceObject.instance.PlayNotificationSound();
    }
  }

  /// <summary>
  /// Swaps the timed skippable video for a rewarded one. The coroutine is stopped first; otherwise
  /// it would later hide the notifier and play its own video.
  /// </summary>
  public void PressPayedAds() {
    AudioSourceObject.instance.PlayClickForwardSound();

    //just in case - stop reducing indicator
    StopCoroutine("ReduceAdNotifierIndicator");

    SetAdsNotifierVisible(false);

    PlayRewardedAd();
  }

  /// <summary>
  /// Code 0 makes SDKRewardAd grant the fixed unskippable-ad cash reward when this video completes.
  /// </summary>
  public void PlayRewardedAd() {
    Debug.Log("Trying to play rewarded video ad");

    AnalyticsDirector.Instance.WatchLongUnskippableVideo();

    unskippableAdsTrigger = 0;
    AdToAppDemoGUI.Instance.ShowRewarded();
  }

  /// <summary>
  /// For code 2, the closed box is hidden before OpenPrize reveals exactly one prize object.
  /// </summary>
  public void SDKRewardAd() {
    switch (unskippableAdsTrigger) {
    case 0:
      NewPersistentPlayerData.Instance.RewardPlayerWithUnskippableAd();
      cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
      AudioSourceObject.instance.PlayRewardSound();
      break;
    case 1:
      break;
    case 2:
      prizeBox.SetActive(false);
      OpenPrize();
      break;
    case 3:
      TimeRacingGameplayDirector.Instance.SecondChanceTriggered();
      break;
    case 4:
      TrialRacingGameplayDirector.Instance.DropFewSecondsTriggered();
      break;
    }
  }

  /// <summary>
  /// Grants a fixed 50 cash whatever the trigger code is.
  /// </summary>
  public void SDKRewardBanner() {
    NewPersistentPlayerData.Instance.RewardPlayerWithCash(50);
    cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
  }

  /// <summary>
  /// Only records the code; no video is started here.
  /// </summary>
  public void IneedToTakeSecondChance() {
    unskippableAdsTrigger = 3;
  }

  public void IneedToDropFewSeconds() {
    unskippableAdsTrigger = 4;
  }

  /// <summary>
  /// With 10 free respawns, presses 1 to 10 respawn the car and count down to 0, and the watch-ad
  /// image appears at 0. The 11th press starts a rewarded ad that grants nothing itself (code 1),
  /// hides the image and refills the count to 10 without respawning, so the 12th press respawns again.
  /// </summary>
  public void PressRespawnButton() {
    AudioSourceObject.instance.PlayClickForwardSound();

    if (freeRespawnsCount == 0) {
      //play ad if limit is reached
      unskippableAdsTrigger = 1;
      AdToAppDemoGUI.Instance.ShowRewarded();

      respawnNeedToWatchAdImage.SetActive(false);
      freeRespawnsCount = freeRespawnsMax;
    } else {
      //car just respawning
      GameplayDirector.Instance.RespawnPlayerCar();

      freeRespawnsCount -= 1;
      if (freeRespawnsCount == 0)
        respawnNeedToWatchAdImage.SetActive(true);
    }
  }

  public void PressRepairButton() {
    GameplayDirector.Instance.RepairPlayerCar();

    AudioSourceObject.instance.PlayClickForwardSound();
  }

  /// <summary>
  /// When no-ads is bought, the banner is removed first. Otherwise there is a 45% chance of a video
  /// before loading: Range(0, 100) returns 0 to 99, and 0 to 44 passes. The banner is removed in
  /// every case, and the loading overlay is shown just before LoadScene.
  /// </summary>
  public void TapOnLoadAnotherScene(string sceneName) {
    // If product is bought, we should not use the banner.
    if (NewPersistentPlayerData.Instance.GetNoAds()) {
      AdToAppDemoGUI.Instance.RemoveBanner();
    }

    AudioSourceObject.instance.PlayClickForwardSound();

    // A chance to show video before loading another scene.
    if (!NewPersistentPlayerData.Instance.GetNoAds() && UnityEngine.Random.Range(0, 100) < NewPersistentPlayerData.ADS_PROCK_CHANSE_PERCENTAGE) {
      AdToAppDemoGUI.Instance.ShowVideo();
    }
    AdToAppDemoGUI.Instance.RemoveBanner();

    loadingContainer.SetActive(true);
    SceneManager.LoadScene(sceneName);
  }

  /// <summary>
  /// The shop covers the screen, and the remove-ads button is hidden meanwhile;
  /// TapOnBackInInappShop restores it under the same no-ads condition.
  /// </summary>
  public void TapOnRemoveAds() {
    inappShopContainer.SetActive(true);

    if (!NewPersistentPlayerData.Instance.GetNoAds())
      removeAdsButton.SetActive(false);
  }

  public void TapOnBackInInappShop() {
    inappShopContainer.SetActive(false);

    if (!NewPersistentPlayerData.Instance.GetNoAds())
      removeAdsButton.SetActive(true);
  }

  /// <summary>
  /// Opens the surprise screen with the closed box shown and all six prize objects hidden, so a
  /// prize from an earlier opening is no longer visible.
  /// </summary>
  public void TapOnPrizeBox() {
    if (!NewPersistentPlayerData.Instance.GetNoAds())
      removeAdsButton.SetActive(false);

    prizeBoxButton.SetActive(false);
    surprizeContainer.SetActive(true);
    prizeBox.SetActive(true);

    prize1.SetActive(false);
    prize2.SetActive(false);
    prize3.SetActive(false);
    prize4.SetActive(false);
    prize5.SetActive(false);
    prize6.SetActive(false);
  }

  public void TapOnBackInSurprizeContainer() {
    if (!NewPersistentPlayerData.Instance.GetNoAds())
      removeAdsButton.SetActive(true);

    prizeBoxButton.SetActive(true);
    surprizeContainer.SetActive(false);
  }

  /// <summary>
  /// When the cash purchase succeeds, the cash text is refreshed and the shop closed. When it
  /// fails, the shop closes and the prize-box screen opens in its place.
  /// </summary>
  public void TapOnRemoveAdsForCash() {
    if (NewPersistentPlayerData.Instance.BuyNoAdsForCash()) {
      cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
      TapOnBackInInappShop();

      if (!NewPersistentPlayerData.Instance.GetNoAds())
        removeAdsButton.SetActive(false);
    } else {
      TapOnBackInInappShop();
      TapOnPrizeBox();
    }
  }

  /// <summary>
  /// Index 0 is passed to the purchase director. Rewarded, subscribed to IAPDirector.Rewarded from
  /// Awake until OnDestroy, refreshes the cash text whenever that event fires.
  /// </summary>
  public void TapOnRemoveAdsForRealMoney() {
    IAPDirector.Instance.BuyConsumable(0);
  }

  public void TapOnOpenPrizeBox() {
    prizeBox.SetActive(true);

    prize1.SetActive(false);
    prize2.SetActive(false);
    prize3.SetActive(false);
    prize4.SetActive(false);
    prize5.SetActive(false);
    prize6.SetActive(false);

    PlayPrizeBoxAd();
  }

  /// <summary>
  /// Code 2 makes the completed video open the box through SDKRewardAd.
  /// </summary>
  private void PlayPrizeBoxAd() {
    Debug.Log("Trying to play rewarded video ad");
    unskippableAdsTrigger = 2;
    AdToAppDemoGUI.Instance.ShowRewarded();
  }

  /// <summary>
  /// Draws 0 to 999 and picks a band: 0–399 gives 50 (40%), 400–699 gives 100 (30%), 700–919 gives
  /// 250 (22%), 920–989 gives 1000 (7%) and 990–999 gives 15000 (1%). For example, a draw of 935
  /// shows prize4, adds 1000 cash and reports 1000 to analytics.
  /// </summary>
  private void OpenPrize() {
    int chance = UnityEngine.Random.Range(0, 1000);
    if (chance >= 0 && chance < 400) {
      prize1.SetActive(true);
      NewPersistentPlayerData.Instance.RewardPlayerWithCash(50);
      cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
      AnalyticsDirector.Instance.TryLuck(50);
    }else if (chance >= 400 && chance < 700) {
      prize2.SetActive(true);
      NewPersistentPlayerData.Instance.RewardPlayerWithCash(100);
      cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
      AnalyticsDirector.Instance.TryLuck(100);
    }else if (chance >= 700 && chance < 920) {
      prize3.SetActive(true);
      NewPersistentPlayerData.Instance.RewardPlayerWithCash(250);
      cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
      AnalyticsDirector.Instance.TryLuck(250);
    }else if (chance >= 920 && chance < 990) {
      prize4.SetActive(true);
      NewPersistentPlayerData.Instance.RewardPlayerWithCash(1000);
      cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
      AnalyticsDirector.Instance.TryLuck(1000);
    }else {
      prize5.SetActive(true);
      NewPersistentPlayerData.Instance.RewardPlayerWithCash(15000);
      cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
      AnalyticsDirector.Instance.TryLuck(15000);
    }
  }

  /// <summary>
  /// Replaces the briefing with the driving UI: controls, speedometer and the controls hints.
  /// </summary>
  public void TapOnStartMission(){
    briefingContainer.SetActive(false);
    controlsContainer.SetActive(true);
    speedometrContainer.SetActive(true);
    controlsHitsContainer.SetActive(true);
  }

  /// <summary>
  /// Hides the hints only if they are still shown, so later calls change nothing.
  /// </summary>
  public void HideControlsHintsContainer(){
    if(controlsHitsContainer.activeSelf){
      controlsHitsContainer.SetActive(false);
    }
  }
  //player got cash
  void Rewarded(int howMuch) {
    AudioSourceObject.instance.PlayRewardSound();

    cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
  }

  // Use this for initialization
  void Start() {
    removeAdsButton.SetActive(!NewPersistentPlayerData.Instance.GetNoAds());

    if (!NewPersistentPlayerData.Instance.GetNoAds())
      AdToAppDemoGUI.Instance.ShowBanner();

  }

  /// <summary>
  /// Reads the bar's size before any coroutine can shrink it, and sets the free respawn count to
  /// its maximum.
  /// </summary>
  void Awake() {
    Instance = this;

    IAPDirector.Rewarded += Rewarded;

    cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();

    adNotifierIndicatorOriginalSize = new Vector2(adNotifierIndicator.rectTransform.rect.width, adNotifierIndicator.rectTransform.rect.height);

    adsTimer = 60f;

    freeRespawnsCount = freeRespawnsMax;
  }

  void OnDestroy() {
    IAPDirector.Rewarded -= Rewarded;
  }

  //player got cash
  public void fsdfsdf() {
    NewPersistentPlayerData.Instance.RewardPlayerWithUnskippableAd();
    cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
    AudioSourceObject.instance.PlayRewardSound();
  }

  /// <summary>
  /// Both quest rewards follow the same steps: add the cash, refresh the text, play the reward
  /// sound.
  /// </summary>
  public void RewardPlayerWithQuestProgress(int cash) {
    NewPersistentPlayerData.Instance.RewardPlayerWithCash(cash);
    cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
    AudioSourceObject.instance.PlayRewardSound();
  }

  public void RewardPlayerWithQuestComplete(int cash) {
    NewPersistentPlayerData.Instance.RewardPlayerWithCash(cash);
    cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
    AudioSourceObject.instance.PlayRewardSound();
  }

  // Update is called once per frame
  void Update() {
    //ads will be playing every certain seconds
    if (!isPaused && !pauseMenuContainer.activeSelf && !NewPersistentPlayerData.Instance.GetNoAds() && showInGameAds) {
      adsTimer -= Time.deltaTime;

      if (adsTimer <= 0) {
        adsTimer = adsEverySecs;

        SetAdsNotifierVisible(true);
      }
    }
  }

  /// <summary>
  /// Restores the full bar, then removes speed × deltaTime of width in each unpaused frame; paused
  /// frames only yield. At zero width it hides the notifier, logs the skippable-video event and
  /// plays the video, but only if ads have not been removed in the meantime.
  /// </summary>
  IEnumerator ReduceAdNotifierIndicator() {
    //set original values
    adNotifierIndicator.rectTransform.sizeDelta = adNotifierIndicatorOriginalSize;

    //local width value
    float _targetWidth = adNotifierIndicator.rectTransform.rect.width;

    //reduce every frame (in some seconds)
    while (_targetWidth > 0) {
      //if pressed 'pause'
      if (!isPaused && !pauseMenuContainer.activeSelf) {
        _targetWidth -= adNotifierIndicatorReduceSpeed * Time.deltaTime;

        //assign new size to the Image
        adNotifierIndicator.rectTransform.sizeDelta = new Vector2(_targetWidth, adNotifierIndicator.rectTransform.rect.height);
      }

      yield return null;
    }
    SetAdsNotifierVisible(false);

    AnalyticsDirector.Instance.WatchSkippableVideo();
    if (!NewPersistentPlayerData.Instance.GetNoAds())
      AdToAppDemoGUI.Instance.ShowVideo();
  }
}
