using UnityEngine;
using UnityEngine.UI;

public class RadarRacingGameplayDirector : MonoBehaviour {

	public static RadarRacingGameplayDirector Instance {
		get; private set;
	}

	//how many cash per different events
	public int howManyCashForTry = 50;
	public int howManyCashForMissionComplete = 100;
	public int howManyCashForEvery1Kmph = 1;
	public int howManyCashForNoRespawn = 250;

	//minimum speed sum to count passing as success
	public int minimumTotalSpeedToWin = 200;

	//main quest panel
	public GameObject mainQuestContainer;
	//text with total speed sum
	public Text mainQuestTotalSpeedText;
	//text with wow many complected and how many you have to collect
	public Text mainQuestProgressText;
	//text with +%speed% at the collecting one checkpoint
	public Text mainQuestPlusSpeedText;
	private float mainQuestPlusSpeedTextLifetime;
	//how long "mainQuestPlusSpeedText" will live when shows up
	private float mainQuestPlusSpeedTextLifetimeMax = 3f;
	
	//cameras animation at the briefing
	private float currentPresCamTime;
	//boolean if the pres cam currently is on (to disable at the player control)
	private bool isPresCam = true;
	//how long will cam uses before switching to next one
	private float maxPresCamTime = 4f;
	//current index of playing cam
	private int currentCamNum;
	//all the cameras for pres animation
	public Camera mainCamera;
	public Camera presCamera1;
	public Camera presCamera2;
	public Camera presCamera3;
	public Camera presCamera4;

	//quest structure of this mission
	public GameObject[] checkpoints;
	//current collecting checkpoint
	private int currentCheckpoint;

	//index of the current mission
	public int thisMissionNum;

	//the best result of this mission
	public Text briefingBestResultText;
	//how menu you have completed this mission
	public Text briefingTrysText;

	//there is mission failed container
	public GameObject missionFailedContainer;
	//there is mission failed text with total speed sum of speed
	public Text missionFailedTotalSpeedText;
	//there is mission failed container with controllers
	public GameObject controlsContainer;

	//there is mission failed text with how many cash you get by playing this mission
	public Text missionFailedTryCashText;

	//there is mission complete container
	public GameObject missionCompleteContainer;
	//there is existed if you have beat your own the best result of this mission
	public GameObject missionCompleteBestResultText;

	//is mission failed text with total speed sum
	public Text missionCompleteTotalSpeedText;
	//there is how many cash you get for the finis mission
	public Text missionCompleteFinishMissionCashText;
	//there is how manu cash you get for the total speed sum
	public Text missionCompleteTotalSpeedCashText;
	//there is how much cash you get if respawn wasn`t used this mission
	public Text missionCompleteNoRespawnCashText;

	//speed sum
	private int speedsTotalScore;

	//speed container
	public GameObject speedometrContainer;

	public Vector3 rotateOnStart = new Vector3(0, 0, 0);

	void setCamera(int camNum) {
		//disable all cameras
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

		//shows up the picked cam
		switch (camNum) {
		case 0: {
				presCamera1.enabled = true;
				presCamera1.gameObject.SetActive(true);
				break;
			}
		case 1: {
				presCamera2.enabled = true;
				presCamera2.gameObject.SetActive(true);
				break;
			}
		case 2: {
				presCamera3.enabled = true;
				presCamera3.gameObject.SetActive(true);
				break;
			}
		case 3: {
				presCamera4.enabled = true;
				presCamera4.gameObject.SetActive(true);
				break;
			}
		default: {
				mainCamera.enabled = true;
				mainCamera.gameObject.SetActive(true);
				break;
			}
		}
	}

	//stop animation for briefing
	public void StopPresCam() {
		isPresCam = false;

		setCamera(-1);
	}

	//start animation for briefing
	public void StartPresCam() {
		isPresCam = true;
		currentPresCamTime = 0f;
		currentCamNum = 0;

		setCamera(0);
	}

	//show up main quest panel
	public void ShowMainQuest() {
		mainQuestContainer.SetActive(true);

		StopPresCam();
	}

	//hide main quest panel
	public void HideMainQuest() {
		mainQuestContainer.SetActive(false);

		StartPresCam();
	}

	//call when done some checkpoint
	public void DoneCheckpoint() {
		speedsTotalScore += CarSpeedometrBehavior.Instance.GetCurrentSpeedInKmph();

		//if it is last checkpoint in the mission
		if ((++currentCheckpoint) == checkpoints.Length) {
			//check if total score is enoth to mark this mission as complete
			if (speedsTotalScore >= minimumTotalSpeedToWin) {
				FinishMission();
			}
			else {
				FailMission();
			}
		}
		else {//if it is not last checkpoint 
			//show up text with +%speed%
			mainQuestPlusSpeedText.text = "+ " + CarSpeedometrBehavior.Instance.GetCurrentSpeedInKmph() + " км/ч";

			mainQuestPlusSpeedText.gameObject.SetActive(true);

			//starting to wait
			mainQuestPlusSpeedTextLifetime = mainQuestPlusSpeedTextLifetimeMax;

			//move to the next checkpoint
			checkpoints[currentCheckpoint].SetActive(true);

			//refresh text in the main quest panel
			mainQuestTotalSpeedText.text = speedsTotalScore + " км/ч";
			mainQuestProgressText.text = "Чекпоинты: " + currentCheckpoint + " из " + checkpoints.Length;
		}
	}

	//call when respawned the car in this mission
	public void RespawnCar() {
		howManyCashForNoRespawn = 0;
	}

	public void TapOnShareResult() {
		NativeFunctons.Instance.shareImage1();
	}

	void FinishMission() {
		//increasing trys
		int trys = PlayerPrefs.GetInt("radarRacingTrys" + thisMissionNum);
		PlayerPrefs.SetInt("radarRacingTrys" + thisMissionNum, ++trys);

		//get the best result
		int bestResult = PlayerPrefs.GetInt ("radarRacingBestResult" + thisMissionNum);
		if ((bestResult == 0) || (bestResult < speedsTotalScore)) {
			//if this speed > the best result
			PlayerPrefs.SetInt("radarRacingBestResult" + thisMissionNum, speedsTotalScore);

			missionCompleteBestResultText.SetActive(true);
			missionCompleteTotalSpeedText.text = speedsTotalScore + " км/ч";
		} else {
			//if not - show is as it is
			missionCompleteTotalSpeedText.text = speedsTotalScore + " км/ч (Лучший результат: " + bestResult + " км/ч)";
		}

		//reveal corresponding mission
		if (thisMissionNum < 4) {
			PlayerPrefs.SetInt("isRadarRacingMission" + (thisMissionNum + 2) + "Opened", 1);
		}

		PlayerPrefs.Save();

		//hidding gameplay part
		speedometrContainer.SetActive(false);

		//showing up complete mission part
		missionCompleteContainer.SetActive(true);

		//set the texts
		missionCompleteFinishMissionCashText.text = "+" + howManyCashForMissionComplete;
		int totalSpeedCash = speedsTotalScore - minimumTotalSpeedToWin;
		missionCompleteTotalSpeedCashText.text = "+" + totalSpeedCash;
		missionCompleteNoRespawnCashText.text = "+" + howManyCashForNoRespawn;

		controlsContainer.SetActive(false);
		mainQuestContainer.SetActive(false);

		//totaly stop ads and other stuff
		GameMenusDirectorScript.Instance.PauseAds();

		DriveControllerScript.instance.HandBreak = true;
		DriveControllerScript.instance.LeftSteer = false;
		DriveControllerScript.instance.Reverse = false;
		DriveControllerScript.instance.RightSteer = false;
		DriveControllerScript.instance.Throttle = false;

		//giving cash
		NewPersistentPlayerData.Instance.RewardPlayerWithCash(howManyCashForMissionComplete + totalSpeedCash + howManyCashForNoRespawn);

		AnalyticsDirector.Instance.DoneRadarRacing(thisMissionNum);
	}

	void FailMission() {
		//hibring gameplay part
		speedometrContainer.SetActive(false);

		//showing up fail mission part
		missionFailedContainer.SetActive(true);

		controlsContainer.SetActive(false);
		mainQuestContainer.SetActive(false);

		missionFailedTotalSpeedText.text = "(" + speedsTotalScore + " км/ч)";
		missionFailedTryCashText.text = "+" + howManyCashForTry;

		//totaly stop ads and other stuff
		GameMenusDirectorScript.Instance.PauseAds();
		
		DriveControllerScript.instance.HandBreak = true;
		DriveControllerScript.instance.LeftSteer = false;
		DriveControllerScript.instance.Reverse = false;
		DriveControllerScript.instance.RightSteer = false;
		DriveControllerScript.instance.Throttle = false;

		//giving cash
		NewPersistentPlayerData.Instance.RewardPlayerWithCash(howManyCashForTry);

		//increasing trys
		int trys = PlayerPrefs.GetInt ("radarRacingTrys" + thisMissionNum);
		PlayerPrefs.SetInt("radarRacingTrys" + thisMissionNum, ++trys);
		PlayerPrefs.Save();

		AnalyticsDirector.Instance.LoseRadarRacing(thisMissionNum);
	}

	void Awake() {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		//hidding not first checkpoints
		for (int i = 1; i < checkpoints.Length; i++) {
			checkpoints[i].SetActive(false);
		}

		//showing the first
		checkpoints[currentCheckpoint].SetActive(true);
		
		//showing up trys count in the briefing panel
		briefingTrysText.text = "Количество попыток: " + PlayerPrefs.GetInt ("radarRacingTrys" + thisMissionNum);
		//showing up the best result
		int bestResult = PlayerPrefs.GetInt ("radarRacingBestResult" + thisMissionNum);
		if (bestResult > 0) {
			briefingBestResultText.text = "Лучший результат: " + bestResult + " км/ч";
		}

		//showing up in the main quest panel
		mainQuestProgressText.text = "Чекпоинты: " + currentCheckpoint + " из " + checkpoints.Length;

		StartPresCam();

		GameplayDirector.Instance.theCar.transform.eulerAngles = rotateOnStart;

		AnalyticsDirector.Instance.StartRadarRacing(thisMissionNum);
	}
	
	// Update is called once per frame
	void Update () {
		//if "+%speed%" is on the screen now
		if (mainQuestPlusSpeedText.gameObject.activeSelf) {
			//wait
			mainQuestPlusSpeedTextLifetime -= Time.deltaTime;
			if (mainQuestPlusSpeedTextLifetime <= 0) {
				//hide it
				mainQuestPlusSpeedText.gameObject.SetActive(false);
			}
		}

		//pres cams anim
		if (isPresCam) {
			UpdateCams ();
		}
	}

	void UpdateCams() {
		currentPresCamTime += Time.deltaTime;

		//if its time to switch to the next one
		if (currentPresCamTime >= maxPresCamTime) {
			//reset current time
			currentPresCamTime = 0f;

			//increase cam
			currentCamNum++;
			int camNumTemp = currentCamNum;

			//when all cams were involved, reset the cams
			if (camNumTemp >= 4) {
				camNumTemp = 0;
				
				currentCamNum = 0;
			}

			//set into scene picked one
			setCamera(camNumTemp);
		}
	}
}
