/*
 * Runs the social and store link buttons. Each social press opens its page. Only the first press
 * of each also grants a one-off reward: it raises the static onReward event, hides that button's
 * marker object and saves a flag in PlayerPrefs. Awake reads those flags back, so markers already
 * earned stay hidden after a restart. The store and rate buttons only open a link and report to
 * AnalyticsDirector. Instance is set in Awake so other scripts, such as MainmenuDirector's rate-us
 * handler, can reach this object.
 */
using UnityEngine;

public class LinksDirector : MonoBehaviour
{
	public delegate void RewardDelegate();
	/// <summary>
	/// Static, so listeners subscribe without holding a reference to this object; each listener has
	/// to unsubscribe itself when it is destroyed.
	/// </summary>
	public static event RewardDelegate onReward;

	public GameObject facebookCanHide;
	public GameObject twitterCanHide;
	public GameObject youtubeCanHide;
	public GameObject vkCanHide; 

	public static LinksDirector Instance { get; private set; }

	/// <summary>
	/// In-memory copies of the saved flags; they guard the reward so repeated presses in one
	/// session only open the link.
	/// </summary>
	private bool isFacebookRewarded;
	private bool isTwitterRewarded;
	private bool isYoutubeRewarded;
	private bool isVkRewarded;

	public void pressFacebook ()
	{
		if (!isFacebookRewarded)
		{
			isFacebookRewarded = true;
			// Saved as 1 so Awake restores the rewarded state on the next launch; the key must
			// match the one read there.
			PlayerPrefs.SetInt ("isFacebookRewarded", 1);
			PlayerPrefs.Save ();
			facebookCanHide.SetActive (false);
			// The null check covers the case where no listener is subscribed; the event is raised
			// only after the flag is stored and the marker hidden.
			if (onReward != null)
				onReward ();
		}
		
		Application.OpenURL ("https://links.example/facebook");
	}
	
	public void pressTwitter ()
	{
		if (!isTwitterRewarded)
		{
			isTwitterRewarded = true;
			PlayerPrefs.SetInt ("isTwitterRewarded", 1);
			PlayerPrefs.Save ();
			twitterCanHide.SetActive (false);
			if (onReward != null)
				onReward ();
		}

		Application.OpenURL ("https://links.example/twitter");
	}

	public void pressYoutube ()
	{
		if (!isYoutubeRewarded)
		{
			isYoutubeRewarded = true;
			PlayerPrefs.SetInt ("isYoutubeRewarded", 1);
			PlayerPrefs.Save ();
			youtubeCanHide.SetActive (false);
			if (onReward != null)
				onReward ();
		}

		Application.OpenURL ("https://links.example/youtube");
	}

	public void pressVk ()
	{
		if (!isVkRewarded)
		{
			isVkRewarded = true;
			PlayerPrefs.SetInt ("isVkRewarded", 1);
			PlayerPrefs.Save ();
			vkCanHide.SetActive (false);
			if (onReward != null)
				onReward ();
		}

		Application.OpenURL ("https://links.example/vk");
		// Of the social buttons, only this one reports to analytics, after opening the link.
		AnalyticsDirector.Instance.TapOnVkontakte ();
	}

	public void pressMoreGames ()
	{
		Application.OpenURL ("market://search?q=pub:Best Free 3D Games");
		AnalyticsDirector.Instance.TapOnMoreGames ();
	}

	public void pressRateUs ()
	{
		Application.OpenURL ("market://details?id=com.valrelin.RussianMarshrutka");
		AnalyticsDirector.Instance.ClickRateUs ();
	}

	void Awake () 
	{
		Instance = this;
		// Flags are read only for markers that are assigned; GetInt returns 0 for a missing key,
		// so a first launch counts as not rewarded.
		if (facebookCanHide != null)
		{
			isFacebookRewarded = PlayerPrefs.GetInt ("isFacebookRewarded") == 1;
			if (isFacebookRewarded)
				facebookCanHide.SetActive (false);
		}
		if (twitterCanHide != null)
		{
			isTwitterRewarded = PlayerPrefs.GetInt ("isTwitterRewarded") == 1;
			if (isTwitterRewarded)
				twitterCanHide.SetActive (false);
		}
		if (youtubeCanHide != null)
		{
			isYoutubeRewarded = PlayerPrefs.GetInt ("isYoutubeRewarded") == 1;
			if (isYoutubeRewarded)
				youtubeCanHide.SetActive (false);
		}
		if (vkCanHide != null)
		{
			isVkRewarded = PlayerPrefs.GetInt ("isVkRewarded") == 1;
			if (isVkRewarded)
				vkCanHide.SetActive (false);
		}
	}
}
