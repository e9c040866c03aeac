/*
 * Runs the main menu buttons and, at startup, uses PlayerPrefs flags to decide whether to show the
 * rate-us panel and the play-button hint. It subscribes to LinksDirector.onReward in Awake so that
 * link rewards play a sound and credit the player, and it removes that same delegate in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainmenuDirector : MonoBehaviour
{
	public GameObject carObject;
	public GameObject carRotateAnchor;
	public GameObject loadingContainer;
	public GameObject rateUsContainer;
	public GameObject playButtonHintImage;

    private float carRotationSpeed = 11f;
	/// <summary>
	/// Kept so OnDestroy can remove the exact delegate added in Awake; otherwise the static event
	/// would keep calling into a destroyed menu.
	/// </summary>
	private LinksDirector.RewardDelegate reward;

	public void pressMoreGames ()
	{
		AudioSourceObject.instance.PlayClickForwardSound ();
	}

	public void pressPlay ()
	{
		// Once Play has been pressed, Start hides the hint on every later visit.
		PlayerPrefs.SetInt ("MainmenuHintImage", 1);
		PlayerPrefs.Save ();
		playButtonHintImage.SetActive (false);

		AudioSourceObject.instance.PlayClickForwardSound ();
		AdToAppDemoGUI.Instance.RemoveBanner ();
		loadingContainer.SetActive (true);
		SceneManager.LoadScene ("garageScene");
	}

	public void pressNegativeRate ()
	{
		rateUsContainer.SetActive (false);
	}

	public void pressPositiveRate ()
	{
		rateUsContainer.SetActive (false);
		LinksDirector.Instance.pressRateUs ();
		PlayerPrefs.SetInt ("isRateUsPositivePressed", 1);
		PlayerPrefs.Save ();
	}

	void Start () 
	{
		if (PlayerPrefs.GetInt ("MainmenuHintImage") == 1)
			playButtonHintImage.SetActive (false);

		AdToAppDemoGUI.Instance.ShowBanner ();
	}

	void Awake ()
	{
		if (PlayerPrefs.GetInt ("isRateUsPositivePressed") == 1)
			rateUsContainer.SetActive (false);

		// A missing key reads as 0, so on the very first launch the panel is hidden and the flag
		// is set. From the next launch on it shows, unless pressPositiveRate has saved its flag.
		if (PlayerPrefs.GetInt ("rateUsFirstTime") == 0)
		{
			rateUsContainer.SetActive (false);
			PlayerPrefs.SetInt ("rateUsFirstTime", 1);
			PlayerPrefs.Save ();
		}
		
		LinksDirector.onReward += reward = delegate() 
		{
			AudioSourceObject.instance.PlayRewardSound ();
			NewPersistentPlayerData.Instance.RewardPlayerWithUnskippableAd ();
		};
	}

	void OnDestroy ()
	{
		LinksDirector.onReward -= reward;
	}
}
