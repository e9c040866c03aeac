/*
 * Decides once, in Awake, whether the UI shows English or keeps its built-in text, and serves
 * fixed English strings through numbered getters. Every getter follows one rule: when English is
 * needed it returns its own constant, otherwise it hands back the caller's origin argument
 * untouched, so callers pass the text already shown in their UI element. GameObjectRuOrEng applies
 * the same choice to paired objects by switching one of them off. INSTANCE is set in Awake and the
 * object survives scene loads, so screens in later scenes can call it from their Start.
 */
using UnityEngine;

public class Localization : MonoBehaviour 
{
	public static Localization INSTANCE { get; private set; }
	
	/// <summary>
	/// Fixed for the object's lifetime once Awake sets it; true means the English constants are
	/// served.
	/// </summary>
	private bool translateToEnglishNeeded;
	
	void Awake ()
	{
		INSTANCE = this;
		// Without this the object would be destroyed on the next scene load, leaving INSTANCE
		// pointing at a dead component.
		DontDestroyOnLoad (this);
		// The enum is compared by its name as text. Only the three listed languages keep the
		// original text; every other value, including Unknown, selects English.
		string resultLanguage = Application.systemLanguage.ToString ();
		translateToEnglishNeeded = !(resultLanguage == "Russian" || resultLanguage == "Belarusian" || resultLanguage == "Ukrainian");
	}
	
	/// <summary>
	/// Exposed for callers such as NativeFunctons that choose between two texts of their own
	/// instead of passing an origin.
	/// </summary>
	public bool TranslateToEnglishNeeded ()
	{
		return translateToEnglishNeeded;
	}

	/// <summary>
	/// Example: GetTranslation1("abc") returns the English two-line prompt when the flag is true
	/// and "abc" otherwise; origin is never inspected, so even null passes straight through.
	/// </summary>
	public string GetTranslation1 (string origin)
	{
		// The <i> tags are rich-text markup for Unity UI Text, and the \n splits the prompt over
		// two lines.
		return translateToEnglishNeeded ? "Please <i>Rate</i> Us!\nHelp us improve" : origin;
	}

	/// <summary>
	/// Called by MainMenuLocalizator with the later button's current label as origin.
	/// </summary>
	public string GetTranslation2 (string origin)
	{
		return translateToEnglishNeeded ? "No, later..." : origin;
	}

	public string GetTranslation3 (string origin)
	{
		return translateToEnglishNeeded ? "+          50 for click" : origin;
	}

	public string GetTranslation4 (string origin)
	{
		return translateToEnglishNeeded ? "Back" : origin;
	}

	public string GetTranslation5 (string origin)
	{
		return translateToEnglishNeeded ? "Categories:" : origin;
	}

	public string GetTranslation6 (string origin)
	{
		return translateToEnglishNeeded ? "Appearance" : origin;
	}

	public string GetTranslation7 (string origin)
	{
		return translateToEnglishNeeded ? "Gear and brake" : origin;
	}

	public string GetTranslation8 (string origin)
	{
		return translateToEnglishNeeded ? "Appearance:" : origin;
	}

	public string GetTranslation9 (string origin)
	{
		return translateToEnglishNeeded ? "Change wheels" : origin;
	}

	public string GetTranslation10 (string origin)
	{
		return translateToEnglishNeeded ? "Change color" : origin;
	}

	public string GetTranslation11 (string origin)
	{
		return translateToEnglishNeeded ? "Change damp" : origin;
	}

	public string GetTranslation12 (string origin)
	{
		return translateToEnglishNeeded ? "Wheels color" : origin;
	}

	public string GetTranslation13 (string origin)
	{
		return translateToEnglishNeeded ? "Body color" : origin;
	}

	public string GetTranslation14 (string origin)
	{
		return translateToEnglishNeeded ? "Back damp" : origin;
	}

	public string GetTranslation15 (string origin)
	{
		return translateToEnglishNeeded ? "Front damp" : origin;
	}

	public string GetTranslation16 (string origin)
	{
		return translateToEnglishNeeded ? "Speed" : origin;
	}

	public string GetTranslation17 (string origin)
	{
		return translateToEnglishNeeded ? "Acceleration" : origin;
	}

	public string GetTranslation18 (string origin)
	{
		return translateToEnglishNeeded ? "Braking" : origin;
	}

	public string GetTranslation19 (string origin)
	{
		return translateToEnglishNeeded ? "Controllability" : origin;
	}

	public string GetTranslation20 (string origin)
	{
		return translateToEnglishNeeded ? "Mission type" : origin;
	}

	public string GetTranslation21 (string origin)
	{
		return translateToEnglishNeeded ? "Time race" : origin;
	}

	public string GetTranslation22 (string origin)
	{
		return translateToEnglishNeeded ? "Trial race" : origin;
	}

	public string GetTranslation23 (string origin)
	{
		return translateToEnglishNeeded ? "Free race" : origin;
	}

	public string GetTranslation24 (string origin)
	{
		return translateToEnglishNeeded ? "Share us" : origin;
	}

	public string GetTranslation25 (string origin)
	{
		return translateToEnglishNeeded ? "To unblock" : origin;
	}

	public string GetTranslation26 (string origin)
	{
		return translateToEnglishNeeded ? "City" : origin;
	}

	public string GetTranslation27 (string origin)
	{
		return translateToEnglishNeeded ? "Industrial area" : origin;
	}

	public string GetTranslation28 (string origin)
	{
		return translateToEnglishNeeded ? "Skate park" : origin;
	}

	public string GetTranslation29 (string origin)
	{
		return translateToEnglishNeeded ? "Remove ads" : origin;
	}

	public string GetTranslation30 (string origin)
	{
		return translateToEnglishNeeded ? "Open prize box" : origin;
	}

	public string GetTranslation31 (string origin)
	{
		// Multi-line results carry their own \n breaks, so the label receiving them must have room
		// for several lines.
		return translateToEnglishNeeded ? "Try your luck (You can get in-game currency\nor remove ads)" : origin;
	}

	public string GetTranslation32 (string origin)
	{
		return translateToEnglishNeeded ? "Available prizes:" : origin;
	}

	public string GetTranslation33 (string origin)
	{
		// Called by MainMenuLocalizator for the loading label.
		return translateToEnglishNeeded ? "LOADING" : origin;
	}

	public string GetTranslation34 (string origin)
	{
		return translateToEnglishNeeded ? "You can move freely around the city, perform stunts, marked with a green circle.\nWe pay in-app currency for performing tricks." : origin;
	}

	public string GetTranslation35 (string origin)
	{
		return translateToEnglishNeeded ? "The map remains tricks: " : origin;
	}

	public string GetTranslation36 (string origin)
	{
		return translateToEnglishNeeded ? "- Turning" : origin;
	}

	public string GetTranslation37 (string origin)
	{
		return translateToEnglishNeeded ? "- Throttle" : origin;
	}

	public string GetTranslation38 (string origin)
	{
		return translateToEnglishNeeded ? "- Brake" : origin;
	}

	public string GetTranslation39 (string origin)
	{
		return translateToEnglishNeeded ? "- Hand Brake" : origin;
	}

	public string GetTranslation40 (string origin)
	{
		return translateToEnglishNeeded ? "- Camera" : origin;
	}

	public string GetTranslation41 (string origin)
	{
		return translateToEnglishNeeded ? "- Repair" : origin;
	}

	public string GetTranslation42 (string origin)
	{
		return translateToEnglishNeeded ? "- Respawn" : origin;
	}

	public string GetTranslation43 (string origin)
	{
		return translateToEnglishNeeded ? "- Pause" : origin;
	}

	public string GetTranslation44 (string origin)
	{
		return translateToEnglishNeeded ? "Ads soon..." : origin;
	}

	public string GetTranslation45 (string origin)
	{
		return translateToEnglishNeeded ? "<i>Click here</i> to\nget cash!" : origin;
	}

	public string GetTranslation46 (string origin) 
	{
		return translateToEnglishNeeded ? "Passed Tricks: " : origin;
	}

	public string GetTranslation47 (string origin)
	{
		return translateToEnglishNeeded ? "All tricks are passed and\nwill restore after\nrestart" : origin;
	}

	public string GetTranslation48 (string origin)
	{
		return translateToEnglishNeeded ? "km/h" : origin;
	}

	public string GetTranslation49 (string origin)
	{
		return translateToEnglishNeeded ? "Paused" : origin;
	}

	public string GetTranslation50 (string origin)
	{
		return translateToEnglishNeeded ? "Back to game" : origin;
	}

	public string GetTranslation51 (string origin)
	{
		return translateToEnglishNeeded ? "Restart mission" : origin;
	}

	public string GetTranslation52 (string origin)
	{
		return translateToEnglishNeeded ? "Back to garage" : origin;
	}

	public string GetTranslation53 (string origin)
	{
		return translateToEnglishNeeded ? "Best result: " : origin;
	}

	public string GetTranslation54 (string origin)
	{
		return translateToEnglishNeeded ? "Turns: " : origin;
	}

	public string GetTranslation55 (string origin)
	{
		return translateToEnglishNeeded ? "You have to drive the track in time, crossing all the checkpoints.\nThe faster the better." : origin;
	}

	/// <summary>
	/// The number is used only on the English branch: seconds 30 gives "You cannot spend more than
	/// 30 secs.". Otherwise origin comes back as given, so the caller has to have put the number
	/// into it already.
	/// </summary>
	public string GetTranslation56 (string origin, int seconds)
	{
		return translateToEnglishNeeded ? "You cannot spend more than " + seconds + " secs." : origin;
	}

	public string GetTranslation57 (string origin)
	{
		return translateToEnglishNeeded ? "(Failed)" : origin;
	}

	public string GetTranslation58 (string origin, int seconds)
	{
		return translateToEnglishNeeded ? "You spent more than " + seconds + " secs." : origin;
	}

	public string GetTranslation59 (string origin)
	{
		return translateToEnglishNeeded ? "(For turn)" : origin;
	}

	/// <summary>
	/// Same shape as GetTranslation56: seconds 15 gives "Add more 15 secs!".
	/// </summary>
	public string GetTranslation60 (string origin, int seconds)
	{
		return translateToEnglishNeeded ? "Add more " + seconds + " secs!" : origin;
	}

	public string GetTranslation61 (string origin)
	{
		return translateToEnglishNeeded ? "(Completed)" : origin;
	}

	public string GetTranslation62 (string origin)
	{
		return translateToEnglishNeeded ? "You spent: " : origin;
	}

	public string GetTranslation63 (string origin)
	{
		return translateToEnglishNeeded ? "For completing: " : origin;
	}

	public string GetTranslation64 (string origin)
	{
		return translateToEnglishNeeded ? "For time: " : origin;
	}

	/// <summary>
	/// Returns the same text as GetTranslation62; GetTranslation70 and GetTranslation83 likewise
	/// share one text.
	/// </summary>
	public string GetTranslation65 (string origin)
	{
		return translateToEnglishNeeded ? "You spent: " : origin;
	}

	public string GetTranslation66 (string origin)
	{
		return translateToEnglishNeeded ? "In one breath (never respawn the car): " : origin;
	}

	public string GetTranslation67 (string origin)
	{
		return translateToEnglishNeeded ? "Next Mission" : origin;
	}

	public string GetTranslation68 (string origin)
	{
		return translateToEnglishNeeded ? "Share result!" : origin;
	}

	public string GetTranslation69 (string origin)
	{
		return translateToEnglishNeeded ? "Time: " : origin;
	}

	public string GetTranslation70 (string origin)
	{
		return translateToEnglishNeeded ? "Checkpoints: " : origin;
	}

	public string GetTranslation71 (string origin)
	{
		return translateToEnglishNeeded ? "You have to drive on the highway, crossing all the checkpoints,\nwhich includes dangerous driving on rooftops and containers." : origin;
	}

	public string GetTranslation72 (string origin)
	{
		return translateToEnglishNeeded ? "No time limit" : origin;
	}

	public string GetTranslation73 (string origin)
	{
		return translateToEnglishNeeded ? "For best result: " : origin;
	}

	/// <summary>
	/// The value is concatenated as is: seconds 4 gives "Reduce by 4 secs!", and -4 would give
	/// "Reduce by -4 secs!".
	/// </summary>
	public string GetTranslation74 (string origin, int seconds)
	{
		return translateToEnglishNeeded ? "Reduce by " + seconds + " secs!" : origin;
	}

	/// <summary>
	/// missionNum follows a single space, so 3 gives "Time race 3".
	/// </summary>
	public string GetTranslation75 (string origin, int missionNum)
	{
		return translateToEnglishNeeded ? "Time race " + missionNum : origin;
	}

	public string GetTranslation76 (string origin, int missionNum)
	{
		return translateToEnglishNeeded ? "Trial race " + missionNum : origin;
	}

	public string GetTranslation77 (string origin)
	{
		return translateToEnglishNeeded ? "Unlock for" : origin;
	}

	public string GetTranslation78 (string origin)
	{
		return translateToEnglishNeeded ? "Yes" : origin;
	}

	public string GetTranslation79 (string origin)
	{
		return translateToEnglishNeeded ? "No" : origin;
	}

	public string GetTranslation80 (string origin)
	{
		return translateToEnglishNeeded ? "Remove\nads" : origin;
	}

	public string GetTranslation81 (string origin)
	{
		return translateToEnglishNeeded ? "Stunts done: " : origin;
	}

	public string GetTranslation82 (string origin)
	{
		return translateToEnglishNeeded ? "Stunts left: " : origin;
	}

	public string GetTranslation83 (string origin)
	{
		return translateToEnglishNeeded ? "Checkpoints: " : origin;
	}

	/// <summary>
	/// The \n puts the number on a second line: seconds 10 gives "Drop" above "10 secs!".
	/// </summary>
	public string GetTranslation84 (string origin, int seconds)
	{
		return translateToEnglishNeeded ? "Drop\n" + seconds + " secs!" : origin;
	}

	public string GetTranslation85 (string origin)
	{
		return translateToEnglishNeeded ? " (Best result: " : origin;
	}

	public string GetTranslation88 (string origin)
	{
		return translateToEnglishNeeded ? "Best result: " : origin;
	}

	public string GetTranslation89 (string origin)
	{
		return translateToEnglishNeeded ? "Time spent: " : origin;
	}

	public string GetTranslation90 (string origin)
	{
		return translateToEnglishNeeded ? "(New Best Result)" : origin;
	}

	/// <summary>
	/// Only ever deactivates. In English mode ru is hidden, otherwise eng is, so both objects have
	/// to start active for the kept one to show. Neither argument is null-checked, and the object
	/// on the branch taken must be assigned.
	/// </summary>
	public void GameObjectRuOrEng (GameObject ru, GameObject eng)
	{
		if (translateToEnglishNeeded)
			ru.SetActive (false);
		else
			eng.SetActive (false);
	}

	public string GetTranslation91 (string origin)
	{
		return translateToEnglishNeeded ? "Russian Cars: Niva Driving" : origin;
	}
}
