/*
 * Runs one timed checkpoint race by revealing checkpoints one at a time and counting race time in
 * integer milliseconds while the timer is enabled. The race ends either when DoneCheckpoint
 * reaches the last checkpoint or when Update sees that the time limit has passed. Finishing
 * records tries and best time in PlayerPrefs, unlocks a later mission and pays cash. Failing
 * offers a single second chance that extends the limit, and otherwise pays a consolation reward.
 * While isPresCam is set, it switches between random presentation cameras every few seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeRacingGameplayDirector : MonoBehaviour
{
	//-- FIELDS
	public GameObject mainQuestContainer;
	public Text mainQuestTimeText;
	public Text mainQuestProgressText;

	//-- PRESENTATION CAMS FIELDS
	private float currentPresCamTime = 0f;
	/// <summary>
	/// Seconds each presentation camera stays on before UpdateCams switches to another.
	/// </summary>
	private float maxPresCamTime = 4f;
	
	private int currentCamNum = 0;
	private bool isPresCam = true;
	
	public Camera mainCamera;
	public Camera presCamera1;
	public Camera presCamera2;
	public Camera presCamera3;
	public Camera presCamera4;
	
	public Text briefingBestResultText;
	public Text briefingTrysText;
	
	//-- MISSION FIELDS
	
	public GameObject[] checkpoints;
	private int currentCheckpoint;
	public int thisMissionNum;
	/// <summary>
	/// Time limit in milliseconds, compared against raceTimer. SecondChanceTriggered raises it by
	/// raceTimeOnTheTop.
	/// </summary>
	public int maxRaceTime = 1000;
	private int raceTimer;
	private string raceTimerString = "00:00.000";
	private bool raceTimerEnabled = false;
	/// <summary>
	/// Stays true until the second chance is accepted. It decides whether FailMission pauses for
	/// the offer or ends the race.
	/// </summary>
	public bool tryWithContinueChance = true;
	public int raceTimeOnTheTop = 300;

	public int howManyCashForTry = 50;
	public int howManyCashForMissionComplete = 100;
	public int howManyCashForEvery100milliseconds = 1;
	public int howManyCashForNoRespawn = 250;

	public GameObject continueAfterFailButton;

	public GameObject missionFailedContainer;
	public Text missionFailedSpentTimeText;
	
	public GameObject controlsContainer;

	public Text missionFailedTryCashText;
	
	public GameObject missionCompleteContainer;
	public Text missionCompleteSpentTimeText;
	public GameObject missionCompleteBestResultText;
	
	public Text missionCompleteFinishMissionCashText;
	public Text missionCompleteSpentTimeCashText;
	public Text missionCompleteNoRespawnCashText;

	public static TimeRacingGameplayDirector Instance { get; private set; }
	
	public GameObject speedometrContainer;
	
	/// <summary>
	/// FailMission sets this for menuControlsBlockMaxTime seconds. During that window, a tap that
	/// lands just as the fail screen opens cannot trigger RefuceSecondChaceAndTapOnAnotherScene.
	/// </summary>
	private bool menuControlsBlock = false;
	private float menuControlsBlockTimer = 0f;
	private float menuControlsBlockMaxTime = 0.5f;

	private void setCamera(int camNum)
	{
		currentCamNum = camNum;

		// All five cameras are switched off first so that exactly one is left enabled. Values 0 to
		// 3 pick a presentation camera, and any other value, such as -1, picks the main camera.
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
		switch(camNum)
		{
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
	
	public void StopPresCam()
	{
		isPresCam = false;
		
		setCamera(-1);
	}

	public void StartPresCam()
	{
		isPresCam = true;
		currentPresCamTime = 0f;
		
		// Integer Random.Range excludes the upper bound, so this picks a camera from 0 to 3.
		setCamera(UnityEngine.Random.Range(0, 4));
	}

	public void ShowMainQuest()
	{
		mainQuestContainer.SetActive(true);
		
		mainQuestProgressText.text = Localization.INSTANCE.GetTranslation70("Чекпоинты: ") + currentCheckpoint + "/" + checkpoints.Length;

		StopPresCam();
	}

	public void HideMainQuest()
	{
		mainQuestContainer.SetActive(false);
		
		StartPresCam();
	}

	public void DoneCheckpoint()
	{
		currentCheckpoint++;

		// Checkpoints are cleared in array order. Once the count equals the array length the race
		// finishes, so checkpoints[currentCheckpoint] is only read while the index is still in
		// range.
		if (currentCheckpoint == checkpoints.Length)
		{
			FinishMission();
		}
		else
		{
			checkpoints[currentCheckpoint].SetActive(true);
			mainQuestProgressText.text = Localization.INSTANCE.GetTranslation70("Чекпоинты: ") + currentCheckpoint + "/" + checkpoints.Length;
		}
	}

	private void FinishMission()
	{
		raceTimerEnabled = false;

		// A finished run counts as a try, just as a failed one does.
		int trys = PlayerPrefs.GetInt("timeRacingTrys" + thisMissionNum);
		PlayerPrefs.SetInt("timeRacingTrys" + thisMissionNum, ++trys);

		int bestResult = PlayerPrefs.GetInt("timeRacingBestResult" + thisMissionNum);
		// A stored 0 means no record yet, because PlayerPrefs returns 0 for a missing key, so the
		// first finish always becomes the best. Lower times are better.
		if (bestResult == 0 || bestResult > raceTimer)
		{
			PlayerPrefs.SetInt("timeRacingBestResult" + thisMissionNum, raceTimer);
			missionCompleteBestResultText.SetActive (true);
			missionCompleteSpentTimeText.text = raceTimerString;
		}
		else
		{
			missionCompleteSpentTimeText.text = raceTimerString + Localization.INSTANCE.GetTranslation85(" (Лучший результат: ") + ConvertMillisecondsToNiceString(bestResult) + ")";
		}

		if (thisMissionNum < 4)
		{
			// Unlock keys are offset by two from thisMissionNum: mission 0 sets
			// "isTimeRacingMission2Opened", and missions 4 and above unlock nothing.
			PlayerPrefs.SetInt("isTimeRacingMission" + (thisMissionNum + 2) + "Opened", 1);
		}

		PlayerPrefs.Save();

		speedometrContainer.SetActive(false);

		missionCompleteContainer.SetActive(true);

		missionCompleteFinishMissionCashText.text = "+" + howManyCashForMissionComplete;
		// Integer division truncates to whole 100 ms blocks left before the limit. With
		// maxRaceTime 60000 and raceTimer 42350, 17650 / 100 = 176, and a rate of 1 gives 176
		// cash. A used second chance has already raised maxRaceTime, so it raises this bonus too.
		int spentTimeCash = (maxRaceTime - raceTimer) / 100 * howManyCashForEvery100milliseconds;
		missionCompleteSpentTimeCashText.text = "+" + spentTimeCash;
		missionCompleteNoRespawnCashText.text = "+" + howManyCashForNoRespawn;

		controlsContainer.SetActive(false);

		mainQuestContainer.SetActive(false);

		GameMenusDirectorScript.Instance.PauseAds();

		// Puts the handbrake on and releases every other input, so the car stops under the result
		// screen.
		DriveControllerScript.instance.HandBreak = true;
	    DriveControllerScript.instance.LeftSteer = false;
		DriveControllerScript.instance.Reverse = false;
		DriveControllerScript.instance.RightSteer = false;
		DriveControllerScript.instance.Throttle = false;

		// Pays all three displayed amounts at once. The no-respawn part is 0 if RespawnCar was
		// called.
		NewPersistentPlayerData.Instance.RewardPlayerWithCash(howManyCashForMissionComplete + spentTimeCash + howManyCashForNoRespawn);
		
		AnalyticsDirector.Instance.DoneTimeRacing (thisMissionNum);
	}

    private void FailMission()
	{
		menuControlsBlock = true;
		menuControlsBlockTimer = menuControlsBlockMaxTime;

		raceTimerEnabled = false;

		speedometrContainer.SetActive(false);
		
		missionFailedContainer.SetActive(true);
		
		controlsContainer.SetActive(false);
		
		mainQuestContainer.SetActive(false);
		
		missionFailedSpentTimeText.text = "(" + raceTimerString + ")";

		missionFailedTryCashText.text = "+" + howManyCashForTry;
		
		GameMenusDirectorScript.Instance.PauseAds();

		// While the chance is still open, the try and reward are deferred and gameplay pauses.
		// RefuceSecondChaceAndTapOnAnotherScene records them if the player declines, and accepting
		// leads on to SecondChanceTriggered.
		if (tryWithContinueChance)
		{
			GameplayDirector.Instance.SetGameplayPause(true);
		}
		else
		{
			continueAfterFailButton.SetActive(false);

			// On a final failure, the pending checkpoint is deactivated so it cannot be driven
			// through afterwards, and the try is recorded immediately.
			checkpoints[currentCheckpoint].SetActive(false);

			DriveControllerScript.instance.HandBreak = true;
			DriveControllerScript.instance.LeftSteer = false;
			DriveControllerScript.instance.Reverse = false;
			DriveControllerScript.instance.RightSteer = false;
			DriveControllerScript.instance.Throttle = false;
			
			NewPersistentPlayerData.Instance.RewardPlayerWithCash(howManyCashForTry);

			int trys = PlayerPrefs.GetInt ("timeRacingTrys" + thisMissionNum);
			PlayerPrefs.SetInt ("timeRacingTrys" + thisMissionNum, ++trys);
			PlayerPrefs.Save ();
			
			AnalyticsDirector.Instance.LoseTimeRacing (thisMissionNum);
		}
	}

	public void AcceptSecondChance()
	{
		GameMenusDirectorScript.Instance.IneedToTakeSecondChance();

		// Only shows the rewarded ad. Resuming the race happens in SecondChanceTriggered, which
		// this method does not call.
		AdToAppDemoGUI.Instance.ShowRewarded();
	}

	public void SecondChanceTriggered()
	{
		GameplayDirector.Instance.SetGameplayPause(false);

		// Clearing the flag makes the next timeout a final failure.
		tryWithContinueChance = false;

		// raceTimer is not reset, so only the added milliseconds remain. For example, if a 60000
		// limit was passed at 60016, adding 300 leaves about 284 ms.
		maxRaceTime += raceTimeOnTheTop;

		raceTimerEnabled = true;
		
		speedometrContainer.SetActive(true);
		
		missionFailedContainer.SetActive(false);
		
		controlsContainer.SetActive(true);
		
		mainQuestContainer.SetActive(true);

		GameMenusDirectorScript.Instance.UnpauseAds();
	}

	public void RefuceSecondChaceAndTapOnAnotherScene(string sceneName)
	{
		if (!menuControlsBlock)
		{
			// While the flag is still true, FailMission deferred the try and the consolation cash,
			// so they are recorded here. After a used second chance, FailMission has already
			// recorded them, which keeps them from being counted twice.
			if (tryWithContinueChance)
			{
				NewPersistentPlayerData.Instance.RewardPlayerWithCash (howManyCashForTry);

				int trys = PlayerPrefs.GetInt ("timeRacingTrys" + thisMissionNum);
				PlayerPrefs.SetInt ("timeRacingTrys" + thisMissionNum, ++trys);
				PlayerPrefs.Save ();

				AnalyticsDirector.Instance.LoseTimeRacing (thisMissionNum);
			}

			GameMenusDirectorScript.Instance.TapOnLoadAnotherScene (sceneName);
		}
	}

	public void RespawnCar()
	{
		// Forfeits the no-respawn bonus for the rest of this race, since FinishMission reads this
		// field.
		howManyCashForNoRespawn = 0;
	}

	public void TapOnShareResult()
	{
		NativeFunctons.Instance.shareImage1();
	}

	public void TapOnCrosspormotionButton()
	{
		Application.OpenURL ("market://details?id=com.valrelin.RussianNiva");
	}

	public void StartRaceTimer()
	{
		raceTimerEnabled = true;
	}
	
	public void StopRaceTimer()
	{
		raceTimerEnabled = false;
	}

	private void Start()
	{
		// Starts at 1 so that checkpoint 0, the current one at start, stays active.
		for (int i = 1; i < checkpoints.Length; i++)
		{
			checkpoints[i].SetActive(false);
		}
		
		checkpoints[currentCheckpoint].SetActive(true);

		briefingTrysText.text = Localization.INSTANCE.GetTranslation54("Количество попыток: ") + PlayerPrefs.GetInt("timeRacingTrys" + thisMissionNum);

		int bestResult = PlayerPrefs.GetInt("timeRacingBestResult" + thisMissionNum);
		// The best-result line is only filled in when a record exists.
		if (bestResult > 0)
		{
			briefingBestResultText.text = Localization.INSTANCE.GetTranslation53("Лучший результат: ") + ConvertMillisecondsToNiceString(bestResult);
		}

		StartPresCam ();

		AnalyticsDirector.Instance.StartTimeRacing (thisMissionNum);
	}

	/// <summary>
	/// Splits total milliseconds into fields. For example, 83456 gives 1 minute, 23 seconds and 456
	/// ms, formatted as "01:23.456". Both seconds&gt;0 branches compute the same value, since
	/// subtracting zero seconds changes nothing.
	/// </summary>
	private string ConvertMillisecondsToNiceString(int ms)
	{
		int minutes = Mathf.FloorToInt(ms / 60000f);
		int seconds;
		int milliseconds;
		
		if (minutes > 0)
		{
			seconds = Mathf.FloorToInt((ms - minutes * 60000) / 1000f);
			if (seconds > 0)
			{
				milliseconds = ms - seconds * 1000 - minutes * 60000;
			}
			else
			{
				milliseconds = ms - minutes * 60000;
			}
		}
		else
		{
			seconds = Mathf.FloorToInt(ms / 1000f);
			if (seconds > 0)
			{
				milliseconds = ms - seconds * 1000;
			}
			else
			{
				milliseconds = ms;
			}
		}
		
		string minutesStr = null;
		string secondsStr = null;
		string millisecondsStr = null;
		
		// Minutes and seconds below 10 get one leading zero. Minutes of 10 or more print as they
		// are.
		if (minutes >= 0 && minutes < 10)
		{
			minutesStr = "0" + minutes;
		}
		else
		{
			minutesStr = string.Empty + minutes;
		}
		
		if (seconds >= 0 && seconds < 10)
		{
			secondsStr = "0" + seconds;
		}
		else
		{
			secondsStr = string.Empty + seconds;
		}
		
		// Milliseconds are padded to three digits: 7 becomes "007" and 45 becomes "045".
		if (milliseconds >= 0 && milliseconds < 10)
		{
			millisecondsStr = "00" + milliseconds;
		}
		else if (milliseconds >= 10 && milliseconds < 100)
		{
			millisecondsStr = "0" + milliseconds;
		}
		else
		{
			millisecondsStr = string.Empty + milliseconds;
		}
		
		return minutesStr + ":" + secondsStr + "." + millisecondsStr;
	}

	private void Update()
	{
		if (raceTimerEnabled)
		{
			// Casting each frame's milliseconds to int drops the fraction, so a 0.0167 s frame
			// adds 16.
			raceTimer += (int)(Time.deltaTime * 1000);
			raceTimerString = ConvertMillisecondsToNiceString(raceTimer);
			mainQuestTimeText.text = Localization.INSTANCE.GetTranslation69("Время: ") + raceTimerString;
			
			// The comparison is strictly greater, so reaching exactly maxRaceTime still counts as
			// in time. FailMission disables the timer, so this fires only once per timeout.
			if (raceTimer > maxRaceTime)
			{
				FailMission();
			}
		}

		if (isPresCam)
		{
			UpdateCams();
		}

		if (menuControlsBlock)
		{
			menuControlsBlockTimer -= Time.deltaTime;

			if (menuControlsBlockTimer <= 0f)
			{
				menuControlsBlock = false;
			}
		}
	}

	private void UpdateCams()
	{
		currentPresCamTime += Time.deltaTime;
		
		if (currentPresCamTime >= maxPresCamTime)
		{
			currentPresCamTime = 0f;

			int nextCamNum = currentCamNum;
			// Rerolls until the camera differs from the current one. With four choices, each roll
			// has a 3 in 4 chance of ending the loop.
			while (nextCamNum == currentCamNum)
			{
				nextCamNum = UnityEngine.Random.Range(0, 4);
			}
			
			setCamera(nextCamNum);
		}
	}

	void Awake()
	{
		// The director that wakes last becomes Instance, which TimeRaceCheckpointBehavior calls.
		Instance = this;
	}
}
