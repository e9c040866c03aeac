/*
 * Localizes the main menu in Start. Three labels get their English text or keep their own, and
 * each of the four Ru/Eng object pairs loses the half not needed, through Localization.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuLocalizator : MonoBehaviour
{
	public Text upText;
	public Text laterButtonText;
	public Text loadingText;
	public GameObject gameLogoRu;
	public GameObject gameLogoEng;
	public GameObject playButtonImageRu;
	public GameObject playButtonImageEng;
	public GameObject moreGamesButtonImageRu;
	public GameObject moreGamesButtonImageEng;
	public GameObject vkButtonRu;
	public GameObject vkButtonEng;
	
	void Start () 
	{
		// Passing each label's own text as origin leaves it unchanged when no translation is
		// needed. Localization.INSTANCE must already exist here, which holds once its Awake has
		// run in this scene or an earlier one.
		upText.text = Localization.INSTANCE.GetTranslation1 (upText.text);
		laterButtonText.text = Localization.INSTANCE.GetTranslation2 (laterButtonText.text);
		loadingText.text = Localization.INSTANCE.GetTranslation33 (loadingText.text);
		Localization.INSTANCE.GameObjectRuOrEng (gameLogoRu, gameLogoEng);
		Localization.INSTANCE.GameObjectRuOrEng (playButtonImageRu, playButtonImageEng);
		Localization.INSTANCE.GameObjectRuOrEng (moreGamesButtonImageRu, moreGamesButtonImageEng);
		Localization.INSTANCE.GameObjectRuOrEng (vkButtonRu, vkButtonEng);
	}
}
