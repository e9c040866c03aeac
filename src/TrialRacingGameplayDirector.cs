/*
 * Runs one checkpoint time trial. Start counts the try, shows only the first checkpoint, and
 * cycles four intro cameras until ShowMainQuest switches to the main camera. Checkpoints call
 * DoneCheckpoint in turn. The race timer is started from outside through StartRaceTimer and adds
 * frame time in milliseconds while it is enabled. After the last checkpoint, FinishMission stops
 * the car, saves a new best time, unlocks a later mission and pays cash. A rewarded ad can then
 * cut seconds from the result through DropFewSecondsTriggered, which pays only the extra cash
 * earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrialRacingGameplayDirector : MonoBehaviour {
	/// <summary>
	/// Set in Awake. Checkpoints and other scripts reach the director through it; if two exist, the
	/// last Awake wins.
	/// </summary>
	public static TrialRacingGameplayDirector Instance { get; private set; }
	
	public GameObject mainQuestContainer;
	public Text mainQuestTimeText;
	public Text mainQuestProgressText;
	
	/// <summary>
	/// True while the intro cameras cycle; Update advances them only then.
	/// </summary>
	private bool isPresCam = true;
	private float currentPresCamTime = 0f;
	/// <summary>
	/// Seconds each intro camera is shown before the next one.
	/// </summary>
	private float maxPresCamTime = 4f;
	private int currentCamNum = 0;
	public Camera mainCamera;
	public Camera presCamera1;
	public Camera presCamera2;
	public Camera presCamera3;
	public Camera presCamera4;
	
	public Text briefingBestResultText;
	public Text briefingTrysText;
	
	public GameObject[] checkpoints;
	/// <summary>
	/// Index of the checkpoint now shown. It also equals the number of checkpoints passed and
	/// selects the respawn point.
	/// </summary>
	private int currentCheckpoint = 0;
	
	public int thisMissionNum;
	
	/// <summary>
	/// Elapsed race time in whole milliseconds. It is also what gets stored as the best result,
	/// where 0 means no record yet.
	/// </summary>
	private int raceTimer = 0;
	private string raceTimerString = "00:00.000";
	private bool raceTimerEnabled = false;
	
	public GameObject missionCompleteContainer;
	public Text missionCompleteSpentTimeText;
	public GameObject missionCompleteBestResultText;
	
	public Text missionCompleteFinishMissionCashText;
	public Text missionCompleteSpentTimeCashText;
	public Text missionCompleteNoRespawnCashText;
	
	public int howManyCashForMissionComplete = 100;
	public int howManyCashForBestResult = 1000;
	/// <summary>
	/// Zeroed by RespawnCar, so using a respawn removes this bonus for the rest of the run.
	/// </summary>
	public int howManyCashForNoRespawn = 250;
	
	public GameObject speedometrContainer;
	public GameObject controlsContainer;
	
	/// <summary>
	/// Indexed by currentCheckpoint, so entry i places the car for the leg toward checkpoint i.
	/// Entry 0 is also the start position.
	/// </summary>
	public Vector3[] respawnPoints;
	public Vector3[] respawnRotations;

	public GameObject dropFewSecondsButton;
	public Text dropFewSecondsButtonText;

	/// <summary>
	/// Cash paid by FinishMission, kept so that DropFewSecondsTriggered can pay only the
	/// difference.
	/// </summary>
	private int paidMissionCash;

	public GameObject crossPromotionButton;

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Turns every camera off, both the component and its object, then turns one back on. Values 0
	/// to 3 pick the intro cameras; any other value picks the main camera.
	/// </summary>
	private void setCamera(int camNum) {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);
		
		presCamera1.enabled = false;
		presCamera1.gameObject.SetActive(false);
		
		presCamera2.enabled = false;
		presCamera2.gameObject.SetActive(false);
		
		presCamera3.enabled = false;
		presCamera3.gameObject.SetActive(false);
		
		presCamera4.enabled = false;
		presCamera4.gameObject.SetActive(false);
		
		switch (camNum) {
		case 0:
			presCamera1.enabled = true;
			presCamera1.gameObject.SetActive(true);
			break;
		case 1:
			presCamera2.enabled = true;
			presCamera2.gameObject.SetActive(true);
			break;
		case 2:
			presCamera3.enabled = true;
			presCamera3.gameObject.SetActive(true);
			break;
		case 3:
			presCamera4.enabled = true;
			presCamera4.gameObject.SetActive(true);
			break;
		default:
			mainCamera.enabled = true;
			mainCamera.gameObject.SetActive(true);
			break;
		}
	}
	
	public void StopPresCam () {
		isPresCam = false;
		setCamera(-1);
	}
	
	public void StartPresCam () {
		isPresCam = true;
		currentPresCamTime = 0f;
		currentCamNum = 0;
		setCamera(0);
	}
	
	public void ShowMainQuest () {
		mainQuestContainer.SetActive(true);
		StopPresCam();
	}
	
	public void HideMainQuest () {
		mainQuestContainer.SetActive(false);
		StartPresCam();
	}
	
	/// <summary>
	/// Example with five checkpoints: the fifth call makes currentCheckpoint 5, equal to Length,
	/// and finishes the mission. Earlier calls show the next checkpoint and update the progress
	/// text, for example to 2/5.
	/// </summary>
	public void DoneCheckpoint () {
		currentCheckpoint++;
		if(currentCheckpoint == checkpoints.Length) {
			FinishMission();
		} else {
			checkpoints[currentCheckpoint].SetActive(true);
			mainQuestProgressText.text = Localization.INSTANCE.GetTranslation83("Чекпоинты: ") + currentCheckpoint + "/" + checkpoints.Length;
		}
	}
	
	private void FinishMission () {
		raceTimerEnabled = false;

		// Seconds the ad can cut: one per ten seconds of race, and at least one. For 75,042 ms
		// this gives 7; anything under 10,000 ms gives 1.
		int secondsToDrop = (int) (raceTimer / 10000f);
		if(secondsToDrop == 0)
			secondsToDrop = 1;
		dropFewSecondsButtonText.text = Localization.INSTANCE.GetTranslation84("Скинуть\n" + secondsToDrop + " секунд!", secondsToDrop);

		int cashForTimer;
		int bestResult = PlayerPrefs.GetInt("trialRacingBestResult" + thisMissionNum);
		// Lower is better. A stored 0 means no record, so the first finish always counts as best
		// and earns the best-result cash.
		if(bestResult == 0 || bestResult > raceTimer) {
			PlayerPrefs.SetInt("trialRacingBestResult" + thisMissionNum, raceTimer);
			missionCompleteBestResultText.SetActive(true);
			missionCompleteSpentTimeText.text = raceTimerString;
			cashForTimer = howManyCashForBestResult;
		} else {
			missionCompleteSpentTimeText.text = raceTimerString + Localization.INSTANCE.GetTranslation85(" (Лучший результат: ") + ConvertMillisecondsToNiceString(bestResult) + ")";
			cashForTimer = 0;
		}
		
		// Missions below 4 unlock the mission keyed by thisMissionNum + 2; for example, mission 1
		// sets isTrialRacingMission3Opened.
		if(thisMissionNum < 4)
			PlayerPrefs.SetInt("isTrialRacingMission" + (thisMissionNum + 2) + "Opened", 1);
		
		PlayerPrefs.Save();
		
		speedometrContainer.SetActive(false);
		
		missionCompleteContainer.SetActive(true);
		missionCompleteFinishMissionCashText.text = "+" + howManyCashForMissionComplete;
		missionCompleteSpentTimeCashText.text = "+" + cashForTimer;
		missionCompleteNoRespawnCashText.text = "+" + howManyCashForNoRespawn;
		
		controlsContainer.SetActive(false);
		
		mainQuestContainer.SetActive(false);
		
		GameMenusDirectorScript.Instance.PauseAds();
		
		// Holds the handbrake and releases the other inputs so the car comes to rest under the
		// complete panel.
		DriveControllerScript.instance.HandBreak = true;
		          
		DriveControllerScript.instance.LeftSteer = false;   
		
		DriveControllerScript.instance.Reverse = false;     
		
		DriveControllerScript.instance.RightSteer = false;  
		
		DriveControllerScript.instance.Throttle = false; 
		
		// Example with the default amounts: no best and no respawn gives 100 + 0 + 250 = 350.
		paidMissionCash = howManyCashForMissionComplete + cashForTimer + howManyCashForNoRespawn;
		NewPersistentPlayerData.Instance.RewardPlayerWithCash(paidMissionCash);
	
		AnalyticsDirector.Instance.DoneTrialRacing(thisMissionNum);	
	}

	/// <summary>
	/// Only asks for the ad; the seconds are cut in DropFewSecondsTriggered.
	/// </summary>
	public void DropFewSeconds () {
		GameMenusDirectorScript.Instance.IneedToDropFewSeconds();
		AdToAppDemoGUI.Instance.ShowRewarded ();
	}

	/// <summary>
	/// Hides its own button so that one result gets one cut, and shows the cross-promotion button
	/// in its place.
	/// </summary>
	public void DropFewSecondsTriggered () {
		dropFewSecondsButton.SetActive(false);

		crossPromotionButton.SetActive(true);

		int secondsToDrop = (int) (raceTimer / 10000f);
		if(secondsToDrop == 0)
			secondsToDrop = 1;

		// Uses the same divisor as FinishMission, so the cut matches the number on the button:
		// 75,042 ms becomes 68,042 ms.
		raceTimer -= secondsToDrop * 1000;

		raceTimerString = ConvertMillisecondsToNiceString(raceTimer);

		int cashForTimer;
		int bestResult = PlayerPrefs.GetInt("trialRacingBestResult" + thisMissionNum);
		// The shortened time is checked again, so a cut can turn a non-best finish into a new
		// best.
		if(bestResult == 0 || bestResult > raceTimer) {
			PlayerPrefs.SetInt("trialRacingBestResult" + thisMissionNum, raceTimer);
			missionCompleteBestResultText.SetActive(true);
			missionCompleteSpentTimeText.text = raceTimerString;
			cashForTimer = howManyCashForBestResult;
		} else {
			missionCompleteSpentTimeText.text = raceTimerString + Localization.INSTANCE.GetTranslation85(" (Лучший результат: ") + ConvertMillisecondsToNiceString(bestResult) + ")";
			cashForTimer = 0;
		}
		
		if(thisMissionNum < 4)
			PlayerPrefs.SetInt("isTrialRacingMission" + (thisMissionNum + 2) + "Opened", 1);
		
		PlayerPrefs.Save();

		missionCompleteFinishMissionCashText.text = "+" + howManyCashForMissionComplete;
		missionCompleteSpentTimeCashText.text = "+" + cashForTimer;
		missionCompleteNoRespawnCashText.text = "+" + howManyCashForNoRespawn;

		// Pays only what the new total adds. With 350 already paid and a new best now, 100 + 1000
		// + 250 - 350 = 1000; with no new best, it pays 0.
		NewPersistentPlayerData.Instance.RewardPlayerWithCash(howManyCashForMissionComplete + cashForTimer + howManyCashForNoRespawn - paidMissionCash);
	}

	public void RespawnCar () {
		howManyCashForNoRespawn = 0;
		// Puts the car back at the start of the current leg. respawnPoints and respawnRotations
		// need an entry for every checkpoint index.
		GameplayDirector.Instance.theCar.transform.position = respawnPoints[currentCheckpoint];
		GameplayDirector.Instance.theCar.transform.eulerAngles = respawnRotations[currentCheckpoint];
	}
	
	/// <summary>
	/// Hands the share action to NativeFunctons.shareImage1.
	/// </summary>
	public void TapOnShareResult () {
		NativeFunctons.Instance.shareImage1();
	}

	/// <summary>
	/// Hides the button after one tap and opens another game's store page.
	/// </summary>
	public void TapOnCrosspormotionButton () {
		crossPromotionButton.SetActive(false);

		Application.OpenURL("market://details?id=com.valrelin.RussianNiva");
	}

	public void StartRaceTimer () {
		raceTimerEnabled = true;
	}
	
	public void StopRaceTimer () {
		raceTimerEnabled = false;
	}
	
	void Start () {
		// Counts a try on every scene start, before the briefing shows the count, so the first
		// visit reads 1.
		int currentTrys = PlayerPrefs.GetInt("trialRacingTrys" + thisMissionNum);
		PlayerPrefs.SetInt("trialRacingTrys" + thisMissionNum, ++currentTrys);
		PlayerPrefs.Save();
		
		// Only checkpoint 0 starts active; DoneCheckpoint shows the rest one by one.
		for(int i = 1; i < checkpoints.Length; i++)
			checkpoints[i].SetActive(false);
		checkpoints[currentCheckpoint].SetActive(true);
		
		briefingTrysText.text = Localization.INSTANCE.GetTranslation54("Количество попыток: ") + PlayerPrefs.GetInt("trialRacingTrys" + thisMissionNum);
		int bestResult = PlayerPrefs.GetInt("trialRacingBestResult" + thisMissionNum);
		// With no stored record, the briefing best-result label keeps its scene text.
		if(bestResult > 0)
			briefingBestResultText.text = Localization.INSTANCE.GetTranslation88("Лучший результат: ") + ConvertMillisecondsToNiceString(bestResult);
		
		mainQuestProgressText.text = Localization.INSTANCE.GetTranslation83("Чекпоинты: ") + currentCheckpoint + "/" + checkpoints.Length;
		
		StartPresCam();
		
		GameplayDirector.Instance.theCar.transform.position = respawnPoints[0];
		GameplayDirector.Instance.theCar.transform.eulerAngles = respawnRotations[0];

		AnalyticsDirector.Instance.StartTrialRacing(thisMissionNum);
	}
	
	/// <summary>
	/// Formats a time as mm:ss.fff. Example with 75,042: minutes 1, seconds 15, remainder 42,
	/// giving 01:15.042.
	/// </summary>
	private string ConvertMillisecondsToNiceString(int ms) {
		int minutes = Mathf.FloorToInt(ms / 60000f);
		int seconds;
		int milliSeconds;
		if(minutes > 0) {
			seconds = Mathf.FloorToInt((ms - minutes * 60000) / 1000f);
			if(seconds > 0) {
				milliSeconds = ms - seconds * 1000 - minutes * 60000;
			} else {
				milliSeconds = ms - minutes * 60000;
			}
		} else {
			seconds = Mathf.FloorToInt(ms / 1000f);
			if(seconds > 0)
				milliSeconds = ms - seconds * 1000;
			else
				milliSeconds = ms;
		}
		
		string minutesString = null;
		string secondsString = null;
		string milliSecondsString = null;
		
		if(minutes >= 0 && minutes < 10)
			minutesString = "0" + minutes;
		else
			minutesString = "" + minutes;

		if(seconds >= 0 && seconds < 10)
			secondsString = "0" + seconds;
		else
			secondsString = "" + seconds;

		if(milliSeconds >= 0 && milliSeconds < 10)
			milliSecondsString = "00" + milliSeconds;
		else if(milliSeconds >= 10 && milliSeconds < 100)
			milliSecondsString = "0" + milliSeconds;
		else
			milliSecondsString = "" + milliSeconds;

		return minutesString + ":" + secondsString + "." + milliSecondsString;
	}

	void Update () {
		if(raceTimerEnabled) {
			// Each frame's time is cut to whole milliseconds before it is added, so a 16.7 ms
			// frame adds 16.
			raceTimer += (int) (Time.deltaTime * 1000f);
			raceTimerString = ConvertMillisecondsToNiceString(raceTimer);
			mainQuestTimeText.text = Localization.INSTANCE.GetTranslation69("Время: ") + raceTimerString;
		}

		if(isPresCam)
			UpdateCams();
	}

	/// <summary>
	/// Every 4 seconds, moves to the next intro camera, wrapping from 3 back to 0.
	/// </summary>
	private void UpdateCams () {
		currentPresCamTime += Time.deltaTime;
		if(currentPresCamTime >= maxPresCamTime) {
			currentPresCamTime = 0f;
			int i = ++currentCamNum;
			if(i >= 4) {
				i = 0;
				currentCamNum = 0;
			}
			setCamera(i);
		}
	}
}
