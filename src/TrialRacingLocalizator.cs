/*
 * Translates the fixed labels of a checkpoint trial scene once, at start. It hands each Text's
 * current label to a numbered Localization.INSTANCE method and writes back the result. It follows
 * TimeRacingLocalizator, but it has no fail panel and no seconds values: the titles use method 76
 * with titleNumber, and the descriptions use 71 and 72. Localization.INSTANCE must exist before
 * Start, and every field except the next-mission label must be set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrialRacingLocalizator : MonoBehaviour {

	public Text titleText;
	/// <summary>
	/// Mission number shown in both the briefing title and the complete title.
	/// </summary>
	public int titleNumber;

	public Text description1Text;
	public Text description2Text;
	
	public Text hintLeftRightText;
	public Text hintThrottleText;
	public Text hintBrakeText;
	public Text hintHandBrakeText;
	public Text hintChangeCameraText;
	public Text hintRepairText;
	public Text hintRespawnText;
	public Text hintPauseText;

	public Text completeTitleText;
	public Text completedText;
	public Text completeCashDescription1Text;
	public Text completeCashDescription2Text;
	public Text completeCashDescription3Text;
	public Text completeBackToGarageButtonText;
	public Text completeRestartMissionButtonText;
	public Text completeNextMissionButtonText;
	public Text completeShareResultText;

	public Text speedometrSignatureText;
	
	public Text pauseTitleText;
	public Text pauseBackToGameButtonText;
	public Text pauseRestartButtonText;
	public Text pauseGarageButtonText;

	public Text cashShopTitleText;

	public Text surprizeContainerTitle1Text;
	public Text surprizeContainerTitle2Text;
	public Text availablePrizesTitleText;
	public Text surprizeRemoveAdsText;

	public Text loadingText;

	public Text bannerHintText;

	public Text timeSpentText;
	public Text newBestResultText;

	/// <summary>
	/// Each Ru/Eng pair is the same button in two languages and is passed as a pair to
	/// GameObjectRuOrEng.
	/// </summary>
	public GameObject briefingBackButtonRu;
	public GameObject briefingBackButtonEng;
	public GameObject briefingPlayButtonRu;
	public GameObject briefingPlayButtonEng;
	
	public GameObject vkButtonRu;
	public GameObject vkButtonEng;
	public GameObject removeAdsButtonRu;
	public GameObject removeAdsButtonEng;
	public GameObject inappShopBackButtonRu;
	public GameObject inappShopBackButtonEng;
	public GameObject surprizeBackButtonRu;
	public GameObject surprizeBackButtonEng;
	public GameObject openSurprizeBoxButtonRu;
	public GameObject openSurprizeBoxButtonEng;

	public Text crosspromotionText;
	
	/// <summary>
	/// Runs once. Each call takes the label's scene text as input, so the scene must hold the
	/// untranslated text. A missing reference throws and leaves all later labels as they were.
	/// </summary>
	void Start () {
	
		// The briefing and complete titles both use method 76 with titleNumber, where timed
		// missions use 75.
		titleText.text = Localization.INSTANCE.GetTranslation76(titleText.text, titleNumber);
		
		description1Text.text = Localization.INSTANCE.GetTranslation71(description1Text.text);
		description2Text.text = Localization.INSTANCE.GetTranslation72(description2Text.text);
		
		hintLeftRightText.text = Localization.INSTANCE.GetTranslation36(hintLeftRightText.text);
		hintThrottleText.text = Localization.INSTANCE.GetTranslation37(hintThrottleText.text);
		hintBrakeText.text = Localization.INSTANCE.GetTranslation38(hintBrakeText.text);
		hintHandBrakeText.text = Localization.INSTANCE.GetTranslation39(hintHandBrakeText.text);
		hintChangeCameraText.text = Localization.INSTANCE.GetTranslation40(hintChangeCameraText.text);
		hintRepairText.text = Localization.INSTANCE.GetTranslation41(hintRepairText.text);
		hintRespawnText.text = Localization.INSTANCE.GetTranslation42(hintRespawnText.text);
		hintPauseText.text = Localization.INSTANCE.GetTranslation43(hintPauseText.text);
		
		completeTitleText.text = Localization.INSTANCE.GetTranslation76(completeTitleText.text, titleNumber);
		completedText.text = Localization.INSTANCE.GetTranslation61(completedText.text);
		completeCashDescription1Text.text = Localization.INSTANCE.GetTranslation63(completeCashDescription1Text.text);
		// The second cash line is the only complete-panel label whose method differs from timed
		// missions, using 73 instead of 64.
		completeCashDescription2Text.text = Localization.INSTANCE.GetTranslation73(completeCashDescription2Text.text);
		completeCashDescription3Text.text = Localization.INSTANCE.GetTranslation66(completeCashDescription3Text.text);
		completeBackToGarageButtonText.text = Localization.INSTANCE.GetTranslation52(completeBackToGarageButtonText.text);
		completeRestartMissionButtonText.text = Localization.INSTANCE.GetTranslation51(completeRestartMissionButtonText.text);
		// The only optional label; a scene without it skips this translation.
		if(completeNextMissionButtonText != null)
			completeNextMissionButtonText.text = Localization.INSTANCE.GetTranslation67(completeNextMissionButtonText.text);
		completeShareResultText.text = Localization.INSTANCE.GetTranslation68(completeShareResultText.text);
		
		speedometrSignatureText.text = Localization.INSTANCE.GetTranslation48(speedometrSignatureText.text);
		
		pauseTitleText.text = Localization.INSTANCE.GetTranslation49(pauseTitleText.text);
		pauseBackToGameButtonText.text = Localization.INSTANCE.GetTranslation50(pauseBackToGameButtonText.text);
		pauseRestartButtonText.text = Localization.INSTANCE.GetTranslation51(pauseRestartButtonText.text);
		pauseGarageButtonText.text = Localization.INSTANCE.GetTranslation52(pauseGarageButtonText.text);
		
		cashShopTitleText.text = Localization.INSTANCE.GetTranslation29(cashShopTitleText.text);
		
		surprizeContainerTitle1Text.text = Localization.INSTANCE.GetTranslation30(surprizeContainerTitle1Text.text);
		surprizeContainerTitle2Text.text = Localization.INSTANCE.GetTranslation31(surprizeContainerTitle2Text.text);
		availablePrizesTitleText.text = Localization.INSTANCE.GetTranslation32(availablePrizesTitleText.text);
		surprizeRemoveAdsText.text = Localization.INSTANCE.GetTranslation29(surprizeRemoveAdsText.text);
		
		loadingText.text = Localization.INSTANCE.GetTranslation33(loadingText.text);

		bannerHintText.text = Localization.INSTANCE.GetTranslation3(bannerHintText.text);

		// The time-spent and new-best labels use the same methods, 89 and 90, as timed missions.
		timeSpentText.text =  Localization.INSTANCE.GetTranslation89(timeSpentText.text);
		newBestResultText.text =  Localization.INSTANCE.GetTranslation90(newBestResultText.text);

		// Language-specific buttons are switched as whole objects after all texts are set.
		Localization.INSTANCE.GameObjectRuOrEng(briefingBackButtonRu, briefingBackButtonEng);
		Localization.INSTANCE.GameObjectRuOrEng(briefingPlayButtonRu, briefingPlayButtonEng);

		Localization.INSTANCE.GameObjectRuOrEng(vkButtonRu, vkButtonEng);
		Localization.INSTANCE.GameObjectRuOrEng(removeAdsButtonRu, removeAdsButtonEng);
		Localization.INSTANCE.GameObjectRuOrEng(inappShopBackButtonRu, inappShopBackButtonEng);
		Localization.INSTANCE.GameObjectRuOrEng(surprizeBackButtonRu, surprizeBackButtonEng);
		Localization.INSTANCE.GameObjectRuOrEng(openSurprizeBoxButtonRu, openSurprizeBoxButtonEng);

		crosspromotionText.text = Localization.INSTANCE.GetTranslation91(crosspromotionText.text);
	}
}
