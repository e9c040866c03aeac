/*
 * Translates the fixed labels of a timed mission scene once, when the scene starts. Each Text
 * field's current label is handed to a numbered Localization.INSTANCE method, and the field is
 * replaced with what that method returns. The three title labels share titleNumber, and the
 * seconds fields are passed to the methods that build the briefing and fail texts. Ru/Eng
 * GameObject pairs are handed to GameObjectRuOrEng together. Localization.INSTANCE must already
 * exist when Start runs, and every field except the next-mission label must be assigned in the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeRacingLocalizator : MonoBehaviour {

	public Text titleText;
	/// <summary>
	/// Mission number passed with the briefing, fail and complete titles, so all three panels show
	/// the same number.
	/// </summary>
	public int titleNumber;

	public Text description1Text;
	public Text description2Text;
	/// <summary>
	/// Seconds value given both to the briefing description and to the fail description, so both
	/// texts name the same limit.
	/// </summary>
	public int description2Seconds;
	
	public Text hintLeftRightText;
	public Text hintThrottleText;
	public Text hintBrakeText;
	public Text hintHandBrakeText;
	public Text hintChangeCameraText;
	public Text hintRepairText;
	public Text hintRespawnText;
	public Text hintPauseText;

	public Text failTitleText;
	public Text failedText;
	public Text failDescriptionText;
	public Text failCashDescriptionText;
	public Text continueAfterFailTitleText;
	/// <summary>
	/// Seconds count passed only to the continue-after-fail title.
	/// </summary>
	public int continueAfterFailSecondsAmount;
	public Text failBackToGarageButtonText;
	public Text failRestartButtonText;
	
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
	/// Each Ru/Eng pair is the same button in two languages, and the pair is handed together to
	/// GameObjectRuOrEng in Start.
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
	/// Runs once. Each call takes the label's scene text as its input, so the scene must hold the
	/// untranslated text. The steps run in a fixed order, so a missing reference throws and leaves
	/// every later label as it was.
	/// </summary>
	void Start () {
	
		titleText.text = Localization.INSTANCE.GetTranslation75(titleText.text, titleNumber);
		
		description1Text.text = Localization.INSTANCE.GetTranslation55(description1Text.text);
		description2Text.text = Localization.INSTANCE.GetTranslation56(description2Text.text, description2Seconds);
		
		hintLeftRightText.text = Localization.INSTANCE.GetTranslation36(hintLeftRightText.text);
		hintThrottleText.text = Localization.INSTANCE.GetTranslation37(hintThrottleText.text);
		hintBrakeText.text = Localization.INSTANCE.GetTranslation38(hintBrakeText.text);
		hintHandBrakeText.text = Localization.INSTANCE.GetTranslation39(hintHandBrakeText.text);
		hintChangeCameraText.text = Localization.INSTANCE.GetTranslation40(hintChangeCameraText.text);
		hintRepairText.text = Localization.INSTANCE.GetTranslation41(hintRepairText.text);
		hintRespawnText.text = Localization.INSTANCE.GetTranslation42(hintRespawnText.text);
		hintPauseText.text = Localization.INSTANCE.GetTranslation43(hintPauseText.text);
		
		// The fail panel reuses titleNumber and description2Seconds, so its title and time limit
		// match the briefing.
		failTitleText.text = Localization.INSTANCE.GetTranslation75(failTitleText.text, titleNumber);
		failedText.text = Localization.INSTANCE.GetTranslation57(failedText.text);
		failDescriptionText.text = Localization.INSTANCE.GetTranslation58(failDescriptionText.text, description2Seconds);
		failCashDescriptionText.text = Localization.INSTANCE.GetTranslation59(failCashDescriptionText.text);
		continueAfterFailTitleText.text = Localization.INSTANCE.GetTranslation60(continueAfterFailTitleText.text, continueAfterFailSecondsAmount);
		// The back-to-garage and restart labels on the fail, complete and pause panels all use
		// methods 52 and 51, so one translation covers each kind of button.
		failBackToGarageButtonText.text = Localization.INSTANCE.GetTranslation52(failBackToGarageButtonText.text);
		failRestartButtonText.text = Localization.INSTANCE.GetTranslation51(failRestartButtonText.text);
		
		completeTitleText.text = Localization.INSTANCE.GetTranslation75(completeTitleText.text, titleNumber);
		completedText.text = Localization.INSTANCE.GetTranslation61(completedText.text);
		completeCashDescription1Text.text = Localization.INSTANCE.GetTranslation63(completeCashDescription1Text.text);
		completeCashDescription2Text.text = Localization.INSTANCE.GetTranslation64(completeCashDescription2Text.text);
		completeCashDescription3Text.text = Localization.INSTANCE.GetTranslation66(completeCashDescription3Text.text);
		completeBackToGarageButtonText.text = Localization.INSTANCE.GetTranslation52(completeBackToGarageButtonText.text);
		completeRestartMissionButtonText.text = Localization.INSTANCE.GetTranslation51(completeRestartMissionButtonText.text);
		// This is the only label checked for null, so a scene may leave it unassigned.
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
		surprizeRemoveAdsText.text = Localization.INSTANCE.GetTranslation80(surprizeRemoveAdsText.text);
		
		loadingText.text = Localization.INSTANCE.GetTranslation33(loadingText.text);

		bannerHintText.text = Localization.INSTANCE.GetTranslation3(bannerHintText.text);

		timeSpentText.text =  Localization.INSTANCE.GetTranslation89(timeSpentText.text);
		newBestResultText.text =  Localization.INSTANCE.GetTranslation90(newBestResultText.text);

		// Button art that differs per language is switched as whole objects rather than by text.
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
