/*
 * Shares an image with a message in the player's language, through the Android native share call.
 */
using UnityEngine;

public class NativeFunctons : MonoBehaviour
{
	public Texture2D shareTexture;
	private string message1Ru = "Зацени что я тут нашел https://play.google.com/store/apps/details?id=com.valrelin.RussianMarshrutka";
	private string message1Eng = "Look at this https://play.google.com/store/apps/details?id=com.valrelin.RussianMarshrutka";
	private string message2Ru = "Русская Маршрутка на улицах Америки";
	private string message2Eng = "Russian Car on the streets";
	private string message3Ru = "Поделитесь через приложение ВКонтакте";
	private string message3Eng = "Please share us with Facebook app!";

	/// <summary>
	/// Set in Start, so it is still null for any caller that runs before this object's Start.
	/// </summary>
	public static NativeFunctons Instance { get; private set; }
	
	public bool shareImage1 ()
	{
		try
		{
			// The English texts are used exactly when Localization chose English;
			// Localization.INSTANCE has to exist at this point.
			if (Localization.INSTANCE.TranslateToEnglishNeeded ()) 
				AndroidNativeFunctions.ShareImage (message1Eng, message2Eng, message3Eng, shareTexture);
			else
				AndroidNativeFunctions.ShareImage (message1Ru, message2Ru, message3Ru, shareTexture);
			return true;
		}
		catch
		{
			return false;
		}
	}

	void Start ()
	{
		Instance = this;
	}
}
