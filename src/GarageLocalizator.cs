/*
 * Translates the garage and menu labels once, at startup. Each Text's current content, as laid out
 * in the scene, goes to a numbered GetTranslationN method on Localization.INSTANCE and is replaced
 * by the result. For buttons whose labels are separate objects, GameObjectRuOrEng receives both a
 * Ru and an Eng version. Several labels share one method: every back button uses GetTranslation4,
 * and all four unlock prompts use GetTranslation77. Nothing runs after Start, so labels that
 * change later are not translated here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageLocalizator : MonoBehaviour {
  /// <summary>
  /// Every label here is written in Start with no null check. One unassigned field throws there and
  /// leaves every later label in Start untranslated.
  /// </summary>
  public Text bannerHintText;
  public Text categoriesTitleText;
  public Text upgradeVisualsButtonText;
  public Text upgradeStatsButtonText;
  public Text backButton1Text;
  public Text visualCategoriesTitleText;
  public Text setWheelsButtonText;
  public Text setColorButtonText;
  public Text setDampButtonText;
  public Text backButton2Text;
  public Text wheelTitleText;
  public Text colorWheelsTitleText;
  public Text colorBodyTitleText;
  public Text backButton3Text;
  public Text dampTitleText;
  public Text backDampTitleText;
  public Text backButton4Text;
  public Text speedTitleText;
  public Text accelTitleText;
  public Text brakeTitleText;
  public Text tractionTitleText;
  public Text backButton5Text;
  public Text missionPickTitleText;
  public Text timeRacingTitleText;
  public Text trialRacingTitleText;
  public Text freeRideTitleText;
  public Text shareText1;
  public Text shareText2;
  public Text timeRacingMissionPickTitleText;
  public Text trialRacingMissionPickTitleText;
  public Text freeRideMissionPickTitleText;
  public Text freeRideCityTitleText;
  public Text freeRideIndustrialTitleText;
  public Text freeRideSkateparkTitleText;
  public Text cashShopTitleText;
  public Text surprizeContainerTitle1Text;
  public Text surprizeContainerTitle2Text;
  public Text availablePrizesTitleText;
  public Text surprizeRemoveAdsText;
  public Text loadingText;

  /// <summary>
  /// Confirmation dialogs: one prompt text plus a yes and a no label for each of upgrade, time
  /// race, trial race and free ride.
  /// </summary>
  public Text confirmUnlockUpgradeText;
  public Text confirmUnlockTimeRaceText;
  public Text confirmUnlockTrialRaceText;
  public Text confirmUnlockFreeRideText;
  public Text confirmYesUnlockUpgradeText;
  public Text confirmNoUnlockUpgradeText;
  public Text confirmYesUnlockTimeRaceText;
  public Text confirmNoUnlockTimeRaceText;
  public Text confirmYesUnlockTrialRaceText;
  public Text confirmNoUnlockTrialRaceText;
  public Text confirmYesUnlockFreeRideText;
  public Text confirmNoUnlockFreeRideText;

  /// <summary>
  /// Labels built as objects rather than Text; each Ru/Eng pair is handed together to
  /// GameObjectRuOrEng.
  /// </summary>
  public GameObject updateCarButtonRu;
  public GameObject updateCarButtonEng;

  public GameObject playButtonRu;
  public GameObject playButtonEng;

  public GameObject removeAdsButtonRu;
  public GameObject removeAdsButtonEng;

  public GameObject inappShopBackButtonRu;
  public GameObject inappShopBackButtonEng;

  public GameObject surprizeBackButtonRu;
  public GameObject surprizeBackButtonEng;

  public GameObject openSurprizeBoxButtonRu;
  public GameObject openSurprizeBoxButtonEng;

  public GameObject missionTypeBackButtonRu;
  public GameObject missionTypeBackButtonEng;

  public GameObject timeRacingBackButtonRu;
  public GameObject timeRacingBackButtonEng;

  public GameObject trialRacingBackButtonRu;
  public GameObject trialRacingBackButtonEng;

  public GameObject freeRideBackButtonRu;
  public GameObject freeRideBackButtonEng;

  // Use this for initialization
  void Start() {
    // Each call reads the label's current text and writes the result back in place; the method
    // number selects the phrase. The lines are independent, so their order does not matter.
    bannerHintText.text = Localization.INSTANCE.GetTranslation3(bannerHintText.text);
    categoriesTitleText.text = Localization.INSTANCE.GetTranslation5(categoriesTitleText.text);
    upgradeVisualsButtonText.text = Localization.INSTANCE.GetTranslation6(upgradeVisualsButtonText.text);
    upgradeStatsButtonText.text = Localization.INSTANCE.GetTranslation7(upgradeStatsButtonText.text);
    // All five back-button texts share GetTranslation4.
    backButton1Text.text = Localization.INSTANCE.GetTranslation4(backButton1Text.text);
    visualCategoriesTitleText.text = Localization.INSTANCE.GetTranslation8(visualCategoriesTitleText.text);
    setWheelsButtonText.text = Localization.INSTANCE.GetTranslation9(setWheelsButtonText.text);
    setColorButtonText.text = Localization.INSTANCE.GetTranslation10(setColorButtonText.text);
    setDampButtonText.text = Localization.INSTANCE.GetTranslation11(setDampButtonText.text);
    backButton2Text.text = Localization.INSTANCE.GetTranslation4(backButton2Text.text);
    // The wheels title reuses GetTranslation9 from the wheels button, just as the mission-pick
    // titles below reuse 21 to 23 from the mode titles.
    wheelTitleText.text = Localization.INSTANCE.GetTranslation9(wheelTitleText.text);
    colorWheelsTitleText.text = Localization.INSTANCE.GetTranslation12(colorWheelsTitleText.text);
    colorBodyTitleText.text = Localization.INSTANCE.GetTranslation13(colorBodyTitleText.text);
    backButton3Text.text = Localization.INSTANCE.GetTranslation4(backButton3Text.text);
    dampTitleText.text = Localization.INSTANCE.GetTranslation15(dampTitleText.text);
    backDampTitleText.text = Localization.INSTANCE.GetTranslation14(backDampTitleText.text);
    backButton4Text.text = Localization.INSTANCE.GetTranslation4(backButton4Text.text);
    speedTitleText.text = Localization.INSTANCE.GetTranslation16(speedTitleText.text);
    accelTitleText.text = Localization.INSTANCE.GetTranslation17(accelTitleText.text);
    brakeTitleText.text = Localization.INSTANCE.GetTranslation18(brakeTitleText.text);
    tractionTitleText.text = Localization.INSTANCE.GetTranslation19(tractionTitleText.text);
    backButton5Text.text = Localization.INSTANCE.GetTranslation4(backButton5Text.text);
    missionPickTitleText.text = Localization.INSTANCE.GetTranslation20(missionPickTitleText.text);
    timeRacingTitleText.text = Localization.INSTANCE.GetTranslation21(timeRacingTitleText.text);
    trialRacingTitleText.text = Localization.INSTANCE.GetTranslation22(trialRacingTitleText.text);
    freeRideTitleText.text = Localization.INSTANCE.GetTranslation23(freeRideTitleText.text);
    // The two share texts use their own methods, 24 and 25.
    shareText1.text = Localization.INSTANCE.GetTranslation24(shareText1.text);
    shareText2.text = Localization.INSTANCE.GetTranslation25(shareText2.text);
    timeRacingMissionPickTitleText.text = Localization.INSTANCE.GetTranslation21(timeRacingMissionPickTitleText.text);
    trialRacingMissionPickTitleText.text = Localization.INSTANCE.GetTranslation22(trialRacingMissionPickTitleText.text);
    freeRideMissionPickTitleText.text = Localization.INSTANCE.GetTranslation23(freeRideMissionPickTitleText.text);
    // The three free-ride location titles use 26, 27 and 28.
    freeRideCityTitleText.text = Localization.INSTANCE.GetTranslation26(freeRideCityTitleText.text);
    freeRideIndustrialTitleText.text = Localization.INSTANCE.GetTranslation27(freeRideIndustrialTitleText.text);
    freeRideSkateparkTitleText.text = Localization.INSTANCE.GetTranslation28(freeRideSkateparkTitleText.text);
    // The shop and surprise-screen titles use 29 to 32; the remove-ads hint uses 80 and the
    // loading text uses 33.
    cashShopTitleText.text = Localization.INSTANCE.GetTranslation29(cashShopTitleText.text);
    surprizeContainerTitle1Text.text = Localization.INSTANCE.GetTranslation30(surprizeContainerTitle1Text.text);
    surprizeContainerTitle2Text.text = Localization.INSTANCE.GetTranslation31(surprizeContainerTitle2Text.text);
    availablePrizesTitleText.text = Localization.INSTANCE.GetTranslation32(availablePrizesTitleText.text);
    surprizeRemoveAdsText.text = Localization.INSTANCE.GetTranslation80(surprizeRemoveAdsText.text);
    loadingText.text = Localization.INSTANCE.GetTranslation33(loadingText.text);
    // All unlock prompts share 77; every yes label shares 78 and every no label shares 79.
    confirmUnlockUpgradeText.text = Localization.INSTANCE.GetTranslation77(confirmUnlockUpgradeText.text);
    confirmUnlockTimeRaceText.text = Localization.INSTANCE.GetTranslation77(confirmUnlockTimeRaceText.text);
    confirmUnlockTrialRaceText.text = Localization.INSTANCE.GetTranslation77(confirmUnlockTrialRaceText.text);
    confirmUnlockFreeRideText.text = Localization.INSTANCE.GetTranslation77(confirmUnlockFreeRideText.text);
    confirmYesUnlockUpgradeText.text = Localization.INSTANCE.GetTranslation78(confirmYesUnlockUpgradeText.text);
    confirmNoUnlockUpgradeText.text = Localization.INSTANCE.GetTranslation79(confirmNoUnlockUpgradeText.text);
    confirmYesUnlockTimeRaceText.text = Localization.INSTANCE.GetTranslation78(confirmYesUnlockTimeRaceText.text);
    confirmNoUnlockTimeRaceText.text = Localization.INSTANCE.GetTranslation79(confirmNoUnlockTimeRaceText.text);
    confirmYesUnlockTrialRaceText.text = Localization.INSTANCE.GetTranslation78(confirmYesUnlockTrialRaceText.text);
    confirmNoUnlockTrialRaceText.text = Localization.INSTANCE.GetTranslation79(confirmNoUnlockTrialRaceText.text);
    confirmYesUnlockFreeRideText.text = Localization.INSTANCE.GetTranslation78(confirmYesUnlockFreeRideText.text);
    confirmNoUnlockFreeRideText.text = Localization.INSTANCE.GetTranslation79(confirmNoUnlockFreeRideText.text);

    // Each pair is handled on its own, after all texts are translated.
    Localization.INSTANCE.GameObjectRuOrEng(updateCarButtonRu, updateCarButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(playButtonRu, playButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(removeAdsButtonRu, removeAdsButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(inappShopBackButtonRu, inappShopBackButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(surprizeBackButtonRu, surprizeBackButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(openSurprizeBoxButtonRu, openSurprizeBoxButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(missionTypeBackButtonRu, missionTypeBackButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(timeRacingBackButtonRu, timeRacingBackButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(trialRacingBackButtonRu, trialRacingBackButtonEng);
    Localization.INSTANCE.GameObjectRuOrEng(freeRideBackButtonRu, freeRideBackButtonEng);
  }
}
