/*
 * Runs the garage scene's UI. Each public TapOn method is a button handler that switches panels
 * and camera views and reads or changes saved progress through NewPersistentPlayerData. Buying
 * tuning, stat upgrades, missions or the second car takes two taps. The first tap on a locked item
 * stores what to buy in a private field and shows a price panel. A confirm handler then calls the
 * matching Buy method and, if it returns false, opens the prize box panel. Two tutorial hint
 * sequences are saved in PlayerPrefs keys and move forward as the player reaches the hinted
 * buttons. The handlers depend on the current car, the stat bar width and the lock and check state
 * that Start sets up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// MonoBehaviour whose public methods are the garage buttons' targets; it also exposes itself
/// through the static Instance once Start has run.
/// </summary>
public class NewGarageDirector : MonoBehaviour {

	public Text cashIndicatorText;
	public GameObject removeAdsButton;
	public GameObject inappShopContainer;
	public GameObject prizeBoxButton;
	public GameObject surprizeContainer;
	public GameObject missionTypePickContainer;
	public GameObject timeRacingMissionPickContainer;
	public GameObject radarRacingMissionPickContainer;
	public GameObject trialRacingMissionPickContainer;
	public GameObject carStatsUpgradeConfirmContainer;
	public Text carStatsUpgradePriceText;

	public GameObject timeRacingMissionPickMissionsContainer;
	public GameObject timeRacingMissionUnlockConfirmContainer;
	public Text timeRacingMissionUnlockPriceText;

	public GameObject radarRacingMissionPickMissionsContainer;
	public GameObject radarRacingMissionUnlockConfirmContainer;
	public Text radarRacingMissionUnlockPriceText;

	public GameObject trialRacingMissionPickMissionsContainer;
	public GameObject trialRacingMissionUnlockConfirmContainer;
	public Text trialRacingMissionUnlockPriceText;

	/// <summary>
	/// Lock overlays for each tuning option. Slot k belongs to option number k+1, so option 0 has
	/// no lock entry: option 3 is unlocked by hiding slot 2.
	/// </summary>
	public GameObject[] glassColorLocks;
	public GameObject[] wheelsColorLocks;
	public GameObject[] bodyColorLocks;
	public GameObject[] backHeadlampsColorLocks;
	public GameObject[] frontHeadlampsColorLocks;
	/// <summary>
	/// Check marks for the picked option. Unlike the lock arrays, these are indexed directly by the
	/// picked number, so option 0 uses slot 0.
	/// </summary>
	public GameObject[] glassColorChecks;
	public GameObject[] wheelsColorChecks;
	public GameObject[] bodyColorChecks;
	public GameObject[] backHeadlampsColorChecks;
	public GameObject[] frontHeadlampsColorChecks;
	public GameObject[] frontDampLocks;
	public GameObject[] backDampLocks;
	public GameObject[] frontDampChecks;
	public GameObject[] backDampChecks;
	public GameObject[] wheelsLocks;
	public GameObject[] wheelsChecks;

	/// <summary>
	/// Mission lock overlays, offset like the tuning locks: slot k belongs to mission index k+1.
	/// initRacingMissionLocks reads four slots for time and radar missions and five for trial
	/// missions.
	/// </summary>
	public GameObject[] timeRacingMissionLocks;
	public GameObject[] radarRacingMissionLocks;
	public GameObject[] trialRacingMissionLocks;

	public GameObject freeRideMissionLock;

	public GameObject carUpgradeSpeedPlusButton;
	public GameObject carUpgradeAccelPlusButton;
	public GameObject carUpgradeBreakPlusButton;
	public GameObject carUpgradeTractionPlusButton;

	/// <summary>
	/// Full width and height of a stat bar at 100, read once in Start from the speed bar before any
	/// bar is resized; every bar width is scaled from its x value.
	/// </summary>
	private Vector2 carStatsIndicatorOriginalSize;
	public Image carStatSpeedIndicatorRect;
	public Image carStatAccelIndicatorRect;
	public Image carStatBreakIndicatorRect;
	public Image carStatTractionIndicatorRect;

	public GameObject prizeBox;
	public GameObject prize1;
	public GameObject prize2;
	public GameObject prize3;
	public GameObject prize4;
	public GameObject prize5;
	public GameObject prize6;

	public GameObject loadingContainer;

	public GameObject upgradeCarButton;
	public GameObject upgradeCarMenu1Container;
	public GameObject upgradeCarMenu2Container;
	public GameObject upgradeCarContainer;
	public GameObject setVisualsWheelsContainer;
	public GameObject setVisualsColorContainer;
	public GameObject setVisualsDampContainer;
	public GameObject setStatsContainer;

	public Camera mainCamera;
	public Camera wheelsAndFrontDampCamera;
	public Camera backDampCamera;
	public Camera glassColorCamera;
	public Camera bodyColorCamera;
	public Camera backHeadlampsCamera;
	public Camera frontHeadlampsCamera;
	public Camera freeCamera;

	/// <summary>
	/// Which pending purchase the shared confirm panel stands for: 0 glass, 1 wheels colour, 2 body
	/// colour, 3 back headlamps, 4 front headlamps, 5 front damp, 6 back damp, 7 speed, 8 accel, 9
	/// break, 10 traction, 11 wheels. TapOnConfirmCarStatsUpgrade switches on it.
	/// </summary>
	private int purchaseToConfirm;
	/// <summary>
	/// Option numbers waiting for confirmation. The colour value serves codes 0 to 4, the damp
	/// value codes 5 and 6, and the wheels value code 11; stat upgrades need none, since they use
	/// currentPickedCar.
	/// </summary>
	private int purchaseColorToConfirm;
	private int purchaseDampToConfirm;
	private int purchaseWheelsToConfirm;
	/// <summary>
	/// Mission index stored when a locked mission is tapped, read back by the matching confirm
	/// handler; each racing type keeps its own so the three pickers do not overwrite one another.
	/// </summary>
	private int unlockTimeRacingMissionToConfirm;
	private int unlockRadarRacingMissionToConfirm;
	private int unlockTrialRacingMissionToConfirm;

	/// <summary>
	/// 0 while theCarShesterka is shown and 1 while theCarPriora is shown. It is passed to the
	/// per-car stat getters and Buy methods and copied to
	/// DontDestroySingleton.Instance.spawnCarIndex when the car is switched.
	/// </summary>
	private int currentPickedCar;
	/// <summary>
	/// The car currently shown and tuned. It starts as theCarShesterka in Start, and isPrioraNow
	/// compares it with theCarPriora to choose per-car saved data.
	/// </summary>
	private Transform theCar;
	public Transform theCarShesterka;
	public Transform theCarPriora;
	public GameObject unlockPrioraContainer;
	public Text unlockPrioraPriceText;
	public GameObject carPickersContainer;
	public GameObject pickNextCarButton;
	public GameObject pickNextCarButtonDisabled;
	public GameObject pickPrevCarButton;
	public GameObject pickPrevCarButtonDisabled;

	public GameObject hintsContainer;
	public GameObject hintImage1;
	public GameObject hintImage2;
	public GameObject hintImage3;
	public GameObject hintImage4;
	public GameObject hintImage5;
	public GameObject hintImage6;

	public GameObject hintsContainer2;
	public GameObject hintImage7;
	public GameObject hintImage8;
	public GameObject hintImage9;

	public GameObject freeRideMissionPickContainer;
	public GameObject freeRideMissionPickMissionsContainer;
	public GameObject freeRideMissionUnlockConfirmContainer;
	public Text freeRideMissionUnlockPriceText;
	public GameObject freeRidePromzonaLock;
	public GameObject freeRideSkateparkLock;

	public GameObject clickOnBannerHint;
	public GameObject playButton;
	public GameObject freeCameraButton;
	public GameObject cashContainer;

	/// <summary>
	/// Which locked free ride map the confirm panel is for: 0 is promzona and 1 is skatepark. The
	/// value is one lower than the missionIndex that TapOnFreeRideMission receives for the same
	/// map.
	/// </summary>
	private int freeRideMissionIndex;
	/// <summary>
	/// Set to this object at the top of Start; it stays null until then.
	/// </summary>
	public static NewGarageDirector Instance {get; private set;}

	/// <summary>
	/// Opens the in-app shop and hides the remove-ads button behind it. When ads are already
	/// removed, Start has hidden the button, so the NoAds check leaves it alone.
	/// </summary>
	public void TapOnRemoveAds() {
		inappShopContainer.SetActive(true);
		if(!NewPersistentPlayerData.Instance.GetNoAds()) {
			removeAdsButton.SetActive(false);
		}
	}
	/// <summary>
	/// Closes the shop and brings the remove-ads button back, but only while ads have not been
	/// removed.
	/// </summary>
	public void TapOnBackInInappShop() {
		inappShopContainer.SetActive(false);
		if(!NewPersistentPlayerData.Instance.GetNoAds()) {
			removeAdsButton.SetActive(true);
		}
	}
	/// <summary>
	/// Shows the surprise panel with the closed box visible and all six prize images hidden. Every
	/// failed Buy call in this class also lands here, and the prize box button is hidden while the
	/// panel is open.
	/// </summary>
	public void TapOnPrizeBox() {
		if(!NewPersistentPlayerData.Instance.GetNoAds()) {
			removeAdsButton.SetActive(false);
		}
		prizeBoxButton.SetActive(false);
		surprizeContainer.SetActive(true);
		prizeBox.SetActive(true);
		prize1.SetActive(false);
		prize2.SetActive(false);
		prize3.SetActive(false);
		prize4.SetActive(false);
		prize5.SetActive(false);
		prize6.SetActive(false);
	}
	/// <summary>
	/// Closes the surprise panel and restores the prize box button, and also the remove-ads button
	/// while ads are still on.
	/// </summary>
	public void TapOnBackInSurprizeContainer() {
		if(!NewPersistentPlayerData.Instance.GetNoAds()) {
			removeAdsButton.SetActive(true);
		}
		prizeBoxButton.SetActive(true);
		surprizeContainer.SetActive(false);
	}
	/// <summary>
	/// Opens the mission type picker and hides the first hint set if it is showing. When the second
	/// hint set sits on image 7, it moves to image 8, and progress 1 is saved so a later Start
	/// resumes there.
	/// </summary>
	public void TapOnStartButton() {
		missionTypePickContainer.SetActive(true);

		if(hintsContainer.activeSelf) {
			hintsContainer.SetActive(false);
		}

		if(hintsContainer2.activeSelf && hintImage7.activeSelf) {
			hintImage7.SetActive(false);
			hintImage8.SetActive(true);
			PlayerPrefs.SetInt("GarageHints2Progress", 1);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Closes the mission type picker. The first hint set comes back only while GarageHintsDone
	/// reads 0, which a missing key also returns. The second set goes visually from image 8 back to
	/// 7, but the saved progress is not lowered.
	/// </summary>
	public void TapOnBackInMissionTypePickContainer() {
		missionTypePickContainer.SetActive(false);

		if(PlayerPrefs.GetInt("GarageHintsDone") == 0) {
			hintsContainer.SetActive(true);
		}

		if(hintsContainer2.activeSelf) {
			hintImage8.SetActive(false);
			hintImage7.SetActive(true);
		}
	}
	/// <summary>
	/// Opens the time racing picker on its mission list, with the unlock confirm panel hidden. When
	/// the second hint set is on image 8, it moves to image 9 and saves progress 2.
	/// </summary>
	public void TapOnPickTimeRacingMissions() {
		missionTypePickContainer.SetActive(false);
		timeRacingMissionPickContainer.SetActive(true);

		timeRacingMissionPickMissionsContainer.SetActive(true);
		timeRacingMissionUnlockConfirmContainer.SetActive(false);

		if(hintsContainer2.activeSelf && hintImage8.activeSelf) {
			hintImage8.SetActive(false);
			hintImage9.SetActive(true);
			PlayerPrefs.SetInt("GarageHints2Progress", 2);
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Returns to the mission type picker; the second hint set goes from image 9 back to 8 on
	/// screen only, and saved progress stays at 2.
	/// </summary>
	public void TapOnBackInPickTimeRacingMissions() {
		missionTypePickContainer.SetActive(true);
		timeRacingMissionPickContainer.SetActive(false);

		if(hintsContainer2.activeSelf) {
			hintImage9.SetActive(false);
			hintImage8.SetActive(true);
		}
	}
	/// <summary>
	/// Same panel switching as the time racing picker, without a hint step. The list is shown and
	/// any leftover confirm panel is hidden, so the picker always opens on its missions.
	/// </summary>
	public void TapOnPickRadarRacingMissions() {
		missionTypePickContainer.SetActive(false);
		radarRacingMissionPickContainer.SetActive(true);

		radarRacingMissionPickMissionsContainer.SetActive(true);
		radarRacingMissionUnlockConfirmContainer.SetActive(false);
	}
	public void TapOnBackInPickRadarRacingMissions() {
		missionTypePickContainer.SetActive(true);
		radarRacingMissionPickContainer.SetActive(false);
	}
	/// <summary>
	/// Opens the trial racing picker the same way: list shown, confirm panel hidden.
	/// </summary>
	public void TapOnPickTrialRacingMissions() {
		missionTypePickContainer.SetActive(false);
		trialRacingMissionPickContainer.SetActive(true);

		trialRacingMissionPickMissionsContainer.SetActive(true);
		trialRacingMissionUnlockConfirmContainer.SetActive(false);
	}
	public void TapOnBackInPickTrialRacingMissions() {
		missionTypePickContainer.SetActive(true);
		trialRacingMissionPickContainer.SetActive(false);
	}
	/// <summary>
	/// When free ride is already open, this opens its map picker on the list view. Otherwise it
	/// calls shareImage1 on NativeFunctons, marks free ride as opened and hides its lock, without
	/// checking any result. Only the next tap opens the picker.
	/// </summary>
	public void TapOnPickFreeRideMission() {
		if(NewPersistentPlayerData.Instance.GetIsFreeRideMissionOpened()) {
			missionTypePickContainer.SetActive(false);
			freeRideMissionPickContainer.SetActive(true);
			freeRideMissionPickMissionsContainer.SetActive(true);
			freeRideMissionUnlockConfirmContainer.SetActive(false);
		} else {
			NativeFunctons.Instance.shareImage1();
			NewPersistentPlayerData.Instance.OpenFreeRideMission();
			freeRideMissionLock.SetActive(false);
		}
	}
	/// <summary>
	/// Switches the shown car to theCarPriora. With only two cars, "next" always means that car, so
	/// the next button is swapped for its disabled twin and the previous button is enabled.
	/// </summary>
	public void TapOnPickNextCar() {
		pickNextCarButton.SetActive(false);
		pickNextCarButtonDisabled.SetActive(true);
		pickPrevCarButton.SetActive(true);
		pickPrevCarButtonDisabled.SetActive(false);

		//turn all cars off
		theCar.gameObject.SetActive(false);

		theCar = theCarPriora;

		//turn needed cars on
		theCar.gameObject.SetActive(true);

		// While the second car is not owned, the upgrade and play buttons are replaced by the
		// unlock panel. The first hint set is hidden unless it is already finished.
		if(!NewPersistentPlayerData.Instance.GetIsPrioraOpenned()) {
			upgradeCarButton.SetActive(false);
			unlockPrioraContainer.SetActive(true);
			playButton.SetActive(false);
			if(PlayerPrefs.GetInt("GarageHintsDone") != 1) {
				hintsContainer.SetActive(false);
			}
		}

		// Chained assignment: both the local car index and the spawn index kept on
		// DontDestroySingleton become 1.
		currentPickedCar = DontDestroySingleton.Instance.spawnCarIndex = 1;

		// Must come after theCar is changed, because the lock and check refresh asks isPrioraNow
		// which car's saved tuning to show.
		RefreshLocksAndChecks();
		initCarStats();
	}
	/// <summary>
	/// Switches back to theCarShesterka. Unlike the next-car path, this restores the upgrade and
	/// play buttons and hides the unlock panel without any ownership check, since this car is not
	/// bought here.
	/// </summary>
	public void TapOnPickPrevCar() {
		pickNextCarButton.SetActive(true);
		pickNextCarButtonDisabled.SetActive(false);
		pickPrevCarButton.SetActive(false);
		pickPrevCarButtonDisabled.SetActive(true);

		//turn all cars off
		theCar.gameObject.SetActive(false);

		theCar = theCarShesterka;

		//turn needed cars on
		theCar.gameObject.SetActive(true);	

		upgradeCarButton.SetActive(true);
		unlockPrioraContainer.SetActive(false);
		playButton.SetActive(true);
		if(PlayerPrefs.GetInt("GarageHintsDone") != 1) {
			hintsContainer.SetActive(true);
		}


		// Resets both the local index and the spawn index to 0 before refreshing, so stat bars and
		// per-car locks show this car's data.
		currentPickedCar = DontDestroySingleton.Instance.spawnCarIndex = 0;

		RefreshLocksAndChecks();
		initCarStats();
	}
	/// <summary>
	/// Tries to buy the second car through NewPersistentPlayerData. On success the cash label is
	/// refreshed and the garage controls return in place of the unlock panel. On failure the prize
	/// box panel opens.
	/// </summary>
	public void TapOnBuyPriora() {
		bool purchageOk = NewPersistentPlayerData.Instance.BuyPriora();
		if(purchageOk) {
			RefreshCash();
			unlockPrioraContainer.SetActive(false);
			upgradeCarButton.SetActive(true);
			playButton.SetActive(true);
			Debug.Log("PlayerPrefs.GetInt (\"GarageHintsDone\") = " + PlayerPrefs.GetInt("GarageHintsDone"));
			if(PlayerPrefs.GetInt("GarageHintsDone") != 1) {
				hintsContainer.SetActive(true);
			}
		} else {
			TapOnPrizeBox();
		}
	}
	/// <summary>
	/// Handles a tap on a time racing mission. The hint check comes first so the second hint set
	/// can finish even when the mission turns out to be locked. Reaching it with index 0 on image 9
	/// saves progress 3 and GarageHints2Done 1.
	/// </summary>
	public void TapOnTimeRacingMission(int missionIndex) {
		//if first mission, hide hint 3 of 3
		if(missionIndex == 0 && hintsContainer2.activeSelf && hintImage9.activeSelf) {
			hintImage9.SetActive(false);
			hintsContainer2.SetActive(false);
			PlayerPrefs.SetInt("GarageHints2Progress", 3);
			PlayerPrefs.SetInt("GarageHints2Done", 1);
			PlayerPrefs.Save();
		}
		// Opened mission: the optional video ad and banner removal happen before the scene load,
		// and the loading panel is shown so it covers the switch.
		if(NewPersistentPlayerData.Instance.GetIsTimeRacingMissionOpened(missionIndex)) {
			// The integer Random.Range(0, 100) returns 0 to 99, so the ad plays with a chance of
			// ADS_PROCK_CHANSE_PERCENTAGE out of 100. With a value of 25, rolls 0 to 24 show the
			// video.
			if(!NewPersistentPlayerData.Instance.GetNoAds() && Random.Range(0, 100) < NewPersistentPlayerData.ADS_PROCK_CHANSE_PERCENTAGE) {
				AdToAppDemoGUI.Instance.ShowVideo();
			}
			AdToAppDemoGUI.Instance.RemoveBanner();
			loadingContainer.SetActive(true);
			// Scene names are numbered from 1, so missionIndex 0 loads "timeRacingGameplay1" and
			// index 3 loads "timeRacingGameplay4".
			SceneManager.LoadScene("timeRacingGameplay" + (missionIndex + 1));
		} else {
			// Locked mission: the list is swapped for the confirm panel. The index is kept for
			// TapOnConfirmUnlockTimeRacingMission, and the price is asked per mission.
			timeRacingMissionPickMissionsContainer.SetActive(false);
			timeRacingMissionUnlockConfirmContainer.SetActive(true);
			unlockTimeRacingMissionToConfirm = missionIndex;

			timeRacingMissionUnlockPriceText.text = NewPersistentPlayerData.Instance.GetTimeRacingMissionOpenPrice(missionIndex).ToString();
		}
	}
	/// <summary>
	/// Buys the mission saved by the earlier tap. On success the cash label is updated, the list
	/// returns and lock slot index-1 is hidden (mission 2 clears slot 1). On failure the prize box
	/// panel opens and the confirm panel stays in place.
	/// </summary>
	public void TapOnConfirmUnlockTimeRacingMission() {
		bool purchageOk = NewPersistentPlayerData.Instance.BuyTimeRacingMission(unlockTimeRacingMissionToConfirm);
		if(purchageOk) {
			RefreshCash();
			TapOnUnconfirmUnlockTimeRacingMission();
			timeRacingMissionLocks[unlockTimeRacingMissionToConfirm - 1].SetActive(false);
		} else {
			TapOnPrizeBox();
		}
	}
	/// <summary>
	/// Cancels the unlock by going back to the mission list; the stored index is left as is and is
	/// overwritten by the next locked tap.
	/// </summary>
	public void TapOnUnconfirmUnlockTimeRacingMission() {
		timeRacingMissionPickMissionsContainer.SetActive(true);
		timeRacingMissionUnlockConfirmContainer.SetActive(false);
	}

	/// <summary>
	/// Radar racing counterpart of TapOnTimeRacingMission, with the same ad roll, banner removal
	/// and numbering ("radarRacingGameplay" plus index+1), but no hint step.
	/// </summary>
	public void TapOnRadarRacingMission(int missionIndex) {
		if(NewPersistentPlayerData.Instance.GetIsRadarRacingMissionOpened(missionIndex)) {
			if(!NewPersistentPlayerData.Instance.GetNoAds() && Random.Range(0, 100) < NewPersistentPlayerData.ADS_PROCK_CHANSE_PERCENTAGE) {
				AdToAppDemoGUI.Instance.ShowVideo();
			}
			AdToAppDemoGUI.Instance.RemoveBanner();
			loadingContainer.SetActive(true);
			SceneManager.LoadScene("radarRacingGameplay" + (missionIndex + 1));
		} else {
			radarRacingMissionPickMissionsContainer.SetActive(false);
			radarRacingMissionUnlockConfirmContainer.SetActive(true);
			unlockRadarRacingMissionToConfirm = missionIndex;

			radarRacingMissionUnlockPriceText.text = NewPersistentPlayerData.Instance.GetRadarRacingMissionOpenPrice(missionIndex).ToString();
		}
	}
	/// <summary>
	/// Confirms a radar mission unlock; lock slots are offset by one as for time racing missions.
	/// </summary>
	public void TapOnConfirmUnlockRadarRacingMission() {
		bool purchageOk = NewPersistentPlayerData.Instance.BuyRadarRacingMission(unlockRadarRacingMissionToConfirm);
		if(purchageOk) {
			RefreshCash();
			TapOnUnconfirmUnlockRadarRacingMission();
			radarRacingMissionLocks[unlockRadarRacingMissionToConfirm - 1].SetActive(false);
		} else {
			TapOnPrizeBox();
		}
	}
	public void TapOnUnconfirmUnlockRadarRacingMission() {
		radarRacingMissionPickMissionsContainer.SetActive(true);
		radarRacingMissionUnlockConfirmContainer.SetActive(false);
	}
	/// <summary>
	/// Map 0 always loads without an ownership check. Maps 1 and 2 load only when opened and
	/// otherwise show the unlock panel. Any other index does nothing. Each load also reports
	/// StartFreeRide to AnalyticsDirector before switching scenes.
	/// </summary>
	public void TapOnFreeRideMission(int missionIndex) {
		switch(missionIndex) {
		case 0:
			if(!NewPersistentPlayerData.Instance.GetNoAds() && Random.Range(0, 100) < NewPersistentPlayerData.ADS_PROCK_CHANSE_PERCENTAGE) {
				AdToAppDemoGUI.Instance.ShowVideo();
			}
			AdToAppDemoGUI.Instance.RemoveBanner();
			loadingContainer.SetActive(true);
			AnalyticsDirector.Instance.StartFreeRide();
			SceneManager.LoadScene("freeRideGameplay");
			break;
		case 1:
			//promzona
			if(NewPersistentPlayerData.Instance.GetIsFreeRidePromzonaMissionOpened()) {
				if(!NewPersistentPlayerData.Instance.GetNoAds() && Random.Range(0, 100) < NewPersistentPlayerData.ADS_PROCK_CHANSE_PERCENTAGE) {
					AdToAppDemoGUI.Instance.ShowVideo();
				}
				AdToAppDemoGUI.Instance.RemoveBanner();
				loadingContainer.SetActive(true);
				AnalyticsDirector.Instance.StartFreeRide();
				SceneManager.LoadScene("freeRideStuntmapGameplay");
			} else {
				freeRideMissionPickMissionsContainer.SetActive(false);
				freeRideMissionUnlockConfirmContainer.SetActive(true);
				// Free ride map prices are fixed constants, unlike the racing missions, which ask
				// NewPersistentPlayerData for a price per index.
				freeRideMissionUnlockPriceText.text = NewPersistentPlayerData.FREE_RIDE_PROMZONA_OPEN_PRICE.ToString();
				// Stores 0 for promzona; TapOnConfirmUnlockFreeRideMission maps 0 and 1 back to
				// the two maps.
				freeRideMissionIndex = 0;
			}
			break;
		case 2:
			//skatepark
			if(NewPersistentPlayerData.Instance.GetIsFreeRideSkateparkMissionOpened()) {
				if(!NewPersistentPlayerData.Instance.GetNoAds() && Random.Range(0, 100) < NewPersistentPlayerData.ADS_PROCK_CHANSE_PERCENTAGE) {
					AdToAppDemoGUI.Instance.ShowVideo();
				}
				AdToAppDemoGUI.Instance.RemoveBanner();
				loadingContainer.SetActive(true);
				AnalyticsDirector.Instance.StartFreeRide();
				SceneManager.LoadScene("freeRideSkateparkGameplay");
			} else {
				freeRideMissionPickMissionsContainer.SetActive(false);
				freeRideMissionUnlockConfirmContainer.SetActive(true);
				freeRideMissionUnlockPriceText.text = NewPersistentPlayerData.FREE_RIDE_SKATEPARK_OPEN_PRICE.ToString();
				freeRideMissionIndex = 1;
			}
			break;
		}
	}
	public void TapOnBackInPickFreeRideMissions() {
		missionTypePickContainer.SetActive(true);
		freeRideMissionPickContainer.SetActive(false);
	}
	/// <summary>
	/// Buys whichever free ride map the last locked tap stored, then hides that map's single lock
	/// object; a failed purchase opens the prize box panel.
	/// </summary>
	public void TapOnConfirmUnlockFreeRideMission() {
		switch(freeRideMissionIndex) {
		case 0:
			bool purchageOk1 = NewPersistentPlayerData.Instance.BuyFreeRidePromzonaMission();
			if(purchageOk1) {
				RefreshCash();
				TapOnUnconfirmUnlockFreeRideMission();
				freeRidePromzonaLock.SetActive(false);
			} else {
				TapOnPrizeBox();
			}
			break;
		case 1:
			bool purchageOk2 = NewPersistentPlayerData.Instance.BuyFreeRideSkateparkMission();
			if(purchageOk2) {
				RefreshCash();
				TapOnUnconfirmUnlockFreeRideMission();
				freeRideSkateparkLock.SetActive(false);
			} else {
				TapOnPrizeBox();
			}
			break;
		}
	}
	/// <summary>
	/// Returns from the free ride unlock panel to the map list without buying.
	/// </summary>
	public void TapOnUnconfirmUnlockFreeRideMission() {
		freeRideMissionPickMissionsContainer.SetActive(true);
		freeRideMissionUnlockConfirmContainer.SetActive(false);
	}

	/// <summary>
	/// Public entry point for a finished rewarded ad: hides the closed box and rolls a prize
	/// through OpenPrize. TapOnOpenPrizeBox only starts the ad, so this is the only path in the
	/// class that grants a prize box reward.
	/// </summary>
	public void SDKRewardAd() {
		Debug.Log("The ad was successfully shown.");

		prizeBox.SetActive(false);

		OpenPrize();
	}

	/// <summary>
	/// Public entry point that grants a flat 50 cash and updates the label; no prize image or
	/// analytics call is involved.
	/// </summary>
	public void SDKRewardBanner() {
		NewPersistentPlayerData.Instance.RewardPlayerWithCash(50);
		RefreshCash();
	}

	/// <summary>
	/// Trial racing counterpart of the time and radar handlers. It loads "trialRacingGameplay" plus
	/// index+1 when opened, or stores the index and shows the per-mission price when locked.
	/// </summary>
	public void TapOnTrialRacingMission(int missionIndex) {
		if(NewPersistentPlayerData.Instance.GetIsTrialRacingMissionOpened(missionIndex)) {
			if(!NewPersistentPlayerData.Instance.GetNoAds() && Random.Range(0, 100) < NewPersistentPlayerData.ADS_PROCK_CHANSE_PERCENTAGE) {
				AdToAppDemoGUI.Instance.ShowVideo();
			}
			AdToAppDemoGUI.Instance.RemoveBanner();
			loadingContainer.SetActive(true);
			SceneManager.LoadScene("trialRacingGameplay" + (missionIndex + 1));
		} else {
			trialRacingMissionPickMissionsContainer.SetActive(false);
			trialRacingMissionUnlockConfirmContainer.SetActive(true);
			unlockTrialRacingMissionToConfirm = missionIndex;

			trialRacingMissionUnlockPriceText.text = NewPersistentPlayerData.Instance.GetTrialRacingMissionOpenPrice(missionIndex).ToString();
		}
	}
	/// <summary>
	/// Confirms a trial mission unlock using the stored index; lock slot index-1 is hidden on
	/// success.
	/// </summary>
	public void TapOnConfirmUnlockTrialRacingMission() {
		bool purchageOk = NewPersistentPlayerData.Instance.BuyTrialRacingMission(unlockTrialRacingMissionToConfirm);
		if(purchageOk) {
			RefreshCash();
			TapOnUnconfirmUnlockTrialRacingMission();
			trialRacingMissionLocks[unlockTrialRacingMissionToConfirm - 1].SetActive(false);
		} else {
			TapOnPrizeBox();
		}
	}
	public void TapOnUnconfirmUnlockTrialRacingMission() {
		trialRacingMissionPickMissionsContainer.SetActive(true);
		trialRacingMissionUnlockConfirmContainer.SetActive(false);
	}
	/// <summary>
	/// The glass camera is chosen first so the car faces the glass whether or not the colour is
	/// owned. An owned colour is picked, applied to theCar and marked. A locked one stores code 0
	/// and the colour number and opens the shared confirm panel.
	/// </summary>
	public void TapOnCarGlassColor(int colorNum) {
		SetCameraToGlassColor();
		if(NewPersistentPlayerData.Instance.GetIsGlassColorOpened(colorNum)) {
			NewPersistentPlayerData.Instance.PickGlassColor(colorNum);
			Ta4kaTuning.Instance.TuneGlassColor(theCar);
			RefreshGlassColorChecks();
			Debug.Log("Покрасить в цвет " + colorNum);
		} else {
			purchaseToConfirm = 0;
			purchaseColorToConfirm = colorNum;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			// Every glass colour costs the same constant; only the colour number differs between
			// pending purchases.
			carStatsUpgradePriceText.text = NewPersistentPlayerData.GLASS_COLOR_PRICE.ToString();
		}
	}
	/// <summary>
	/// Wheels colour calls pass isPrioraNow, so this choice is saved per car, as are body colour,
	/// damps and wheels. Glass and headlamp colours are called without a car flag.
	/// </summary>
	public void TapOnCarWheelsColor(int colorNum) {
		SetCameraToWheelsAndFrontDamp();
		if(NewPersistentPlayerData.Instance.GetIsWheelsColorOpened(colorNum, isPrioraNow())) {
			NewPersistentPlayerData.Instance.PickWheelsColor(colorNum, isPrioraNow());
			Ta4kaTuning.Instance.TuneWheelsColor(theCar, isPrioraNow());
			RefreshWheelsColorChecks();
			Debug.Log("Покрасить в цвет " + colorNum);
		} else {
			purchaseToConfirm = 1;
			purchaseColorToConfirm = colorNum;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.WHEELS_COLOR_PRICE.ToString();
		}
	}
	/// <summary>
	/// Body colour handler: same flow as glass with code 2, but per car and with the body camera.
	/// </summary>
	public void TapOnCarBodyColor(int colorNum) {
		SetCameraToBodyColor();
		if(NewPersistentPlayerData.Instance.GetIsBodyColorOpened(colorNum, isPrioraNow())) {
			NewPersistentPlayerData.Instance.PickBodyColor(colorNum, isPrioraNow());
			Ta4kaTuning.Instance.TuneBodyColor(theCar, isPrioraNow());
			RefreshBodyColorChecks();
			Debug.Log("Покрасить в цвет " + colorNum);
		} else {
			purchaseToConfirm = 2;
			purchaseColorToConfirm = colorNum;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.BODY_COLOR_PRICE.ToString();
		}
	}
	/// <summary>
	/// Back headlamps handler with code 3; like glass, it uses no car flag.
	/// </summary>
	public void TapOnCarBackHeadlampsColor(int colorNum) {
		SetCameraToBackHeadlampsColor();
		if(NewPersistentPlayerData.Instance.GetIsBackHeadlampsColorOpened(colorNum)) {
			NewPersistentPlayerData.Instance.PickBackHeadlampsColor(colorNum);
			Ta4kaTuning.Instance.TuneBackHeadlampsColor(theCar);
			RefreshBackHeadlampsColorChecks();
			Debug.Log("Покрасить в цвет " + colorNum);
		} else {
			purchaseToConfirm = 3;
			purchaseColorToConfirm = colorNum;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.BACK_HEADLAMPS_COLOR_PRICE.ToString();
		}
	}
	/// <summary>
	/// Front headlamps handler with code 4 and its own camera.
	/// </summary>
	public void TapOnCarFrontHeadlampsColor(int colorNum) {
		SetCameraToFrontHeadlampsColor();
		if(NewPersistentPlayerData.Instance.GetIsFrontHeadlampsColorOpened(colorNum)) {
			NewPersistentPlayerData.Instance.PickFrontHeadlampsColor(colorNum);
			Ta4kaTuning.Instance.TuneFrontHeadlampsColor(theCar);
			RefreshFrontHeadlampsColorChecks();
			Debug.Log("Покрасить в цвет " + colorNum);
		} else {
			purchaseToConfirm = 4;
			purchaseColorToConfirm = colorNum;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.FRONT_HEADLAMPS_COLOR_PRICE.ToString();
		}
	}
	/// <summary>
	/// Front damp handler with code 5. It shares the wheels camera and stores its number in
	/// purchaseDampToConfirm, not the colour field.
	/// </summary>
	public void TapOnCarFrontDamp(int dampNum) {
		SetCameraToWheelsAndFrontDamp();
		if(NewPersistentPlayerData.Instance.GetIsFrontDampOpened(dampNum, isPrioraNow())) {
			NewPersistentPlayerData.Instance.PickFrontDamp(dampNum, isPrioraNow());
			Ta4kaTuning.Instance.TuneFrontDamp(theCar, isPrioraNow());
			RefreshFrontDampChecks();
			Debug.Log("Сделать подвеску " + dampNum);
		} else {
			purchaseToConfirm = 5;
			purchaseDampToConfirm = dampNum;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.FRONT_DAMP_PRICE.ToString();
		}
	}
	/// <summary>
	/// Back damp handler with code 6 and its own back camera.
	/// </summary>
	public void TapOnCarBackDamp(int dampNum) {
		SetCameraToBackDamp();
		if(NewPersistentPlayerData.Instance.GetIsBackDampOpened(dampNum, isPrioraNow())) {
			NewPersistentPlayerData.Instance.PickBackDamp(dampNum, isPrioraNow());
			Ta4kaTuning.Instance.TuneBackDamp(theCar, isPrioraNow());
			RefreshBackDampChecks();
			Debug.Log("Сделать подвеску " + dampNum);
		} else {
			purchaseToConfirm = 6;
			purchaseDampToConfirm = dampNum;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.BACK_DAMP_PRICE.ToString();
		}
	}
	/// <summary>
	/// Stats run from 0 to 100, and the confirm panel opens only below 100, with the price asked
	/// for the current car's next step. At 100 the tap only resets the camera and clears hints.
	/// </summary>
	public void TapOnCarSpeedPlus() {
		SetCameraToMain();
		if(NewPersistentPlayerData.Instance.GetCarSpeed(currentPickedCar) < 100) {
			purchaseToConfirm = 7;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.Instance.GetCarUpgradeSpeedCurrentPrice(currentPickedCar).ToString();
		}

		// The stat hints are hidden even when no panel opens; if the player cancels,
		// TapOnUnconfirmCarStatsUpgrade shows the next unfinished one again.
		if(hintsContainer.activeSelf) {
			hintImage3.SetActive(false);
			hintImage4.SetActive(false);
			hintImage5.SetActive(false);
			hintImage6.SetActive(false);
		}
	}
	/// <summary>
	/// Acceleration counterpart with code 8; same 100 cap and hint clearing.
	/// </summary>
	public void TapOnCarAccelPlus() {
		SetCameraToMain();
		if(NewPersistentPlayerData.Instance.GetCarAccel(currentPickedCar) < 100) {
			purchaseToConfirm = 8;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.Instance.GetCarUpgradeAccelCurrentPrice(currentPickedCar).ToString();
		}

		if(hintsContainer.activeSelf) {
			hintImage3.SetActive(false);
			hintImage4.SetActive(false);
			hintImage5.SetActive(false);
			hintImage6.SetActive(false);
		}
	}
	/// <summary>
	/// Break stat counterpart with code 9.
	/// </summary>
	public void TapOnCarBreakPlus() {
		SetCameraToMain();
		if(NewPersistentPlayerData.Instance.GetCarBreak(currentPickedCar) < 100) {
			purchaseToConfirm = 9;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.Instance.GetCarUpgradeBreakCurrentPrice(currentPickedCar).ToString();
		}

		if(hintsContainer.activeSelf) {
			hintImage3.SetActive(false);
			hintImage4.SetActive(false);
			hintImage5.SetActive(false);
			hintImage6.SetActive(false);
		}
	}
	/// <summary>
	/// Traction counterpart with code 10. Its confirm branch also ends the first hint set and
	/// starts the second.
	/// </summary>
	public void TapOnCarTractionPlus() {
		SetCameraToMain();
		if(NewPersistentPlayerData.Instance.GetCarTraction(currentPickedCar) < 100) {
			purchaseToConfirm = 10;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.Instance.GetCarUpgradeTractionCurrentPrice(currentPickedCar).ToString();
		}

		if(hintsContainer.activeSelf) {
			hintImage3.SetActive(false);
			hintImage4.SetActive(false);
			hintImage5.SetActive(false);
			hintImage6.SetActive(false);
		}
	}
	/// <summary>
	/// Wheels handler with code 11. Both the rims and the wheels colour are retuned on the car,
	/// here and in the confirm branch.
	/// </summary>
	public void TapOnCarWheel(int wheelsIndex) {
		SetCameraToWheelsAndFrontDamp(); 
		if(NewPersistentPlayerData.Instance.GetIsWheelsOpened(wheelsIndex, isPrioraNow())) {
			NewPersistentPlayerData.Instance.PickWheels(wheelsIndex, isPrioraNow());
			Ta4kaTuning.Instance.TuneRims(theCar, isPrioraNow());
			Ta4kaTuning.Instance.TuneWheelsColor(theCar, isPrioraNow());
			RefreshWheelsChecks();
			Debug.Log("Сделать колеса " + wheelsIndex);
		} else {
			purchaseToConfirm = 11;
			purchaseWheelsToConfirm = wheelsIndex;
			carStatsUpgradeConfirmContainer.SetActive(true);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
			carStatsUpgradePriceText.text = NewPersistentPlayerData.WHEEL_PRICE.ToString();
		}
	}
	/// <summary>
	/// Replaces the upgrade button with the first upgrade menu and moves the first hint set from
	/// image 1 to image 2.
	/// </summary>
	public void TapOnOpenUpgradeCarButton() {
		upgradeCarButton.SetActive(false);

		upgradeCarMenu1Container.SetActive(true);

		if(hintsContainer.activeSelf) {
			hintImage1.SetActive(false);
			hintImage2.SetActive(true);
		}
	}
	/// <summary>
	/// Closes the first upgrade menu, restores the upgrade button and moves the hint from image 2
	/// back to image 1.
	/// </summary>
	public void TapOnBackInUpgradeCarMenu1() {
		upgradeCarButton.SetActive(true);

		upgradeCarMenu1Container.SetActive(false);

		if(hintsContainer.activeSelf) {
			hintImage1.SetActive(true);
			hintImage2.SetActive(false);
		}
	}
	/// <summary>
	/// Goes from the first upgrade menu to the visuals menu and hides hint image 2, since the hint
	/// sequence continues only through the stats menu.
	/// </summary>
	public void TapOnUpgradeCarVisuals() {
		upgradeCarMenu1Container.SetActive(false);

		upgradeCarMenu2Container.SetActive(true);

		if(hintsContainer.activeSelf) {
			hintImage2.SetActive(false);
		}
	}
	/// <summary>
	/// The camera goes back to main here because the visuals sub-menus moved it to a part-specific
	/// camera when an option was tapped.
	/// </summary>
	public void TapOnBackInUpgradeCarMenu2() {
		SetCameraToMain();

		upgradeCarMenu1Container.SetActive(true);

		upgradeCarMenu2Container.SetActive(false);

		if(hintsContainer.activeSelf) {
			hintImage2.SetActive(true);
		}
	}
	/// <summary>
	/// Opens the wheels sub-menu; the part camera changes only when an option inside it is tapped.
	/// </summary>
	public void TapOnUpgradeCarVisualsWheels() {
		upgradeCarMenu2Container.SetActive(false);

		setVisualsWheelsContainer.SetActive(true);
	}
	public void TapOnBackInUpgradeCarVisualsWheels() {
		upgradeCarMenu2Container.SetActive(true);

		setVisualsWheelsContainer.SetActive(false);
	}
	public void TapOnUpgradeCarVisualsColor() {
		upgradeCarMenu2Container.SetActive(false);

		setVisualsColorContainer.SetActive(true);
	}
	public void TapOnBackInUpgradeCarVisualsColor() {
		upgradeCarMenu2Container.SetActive(true);

		setVisualsColorContainer.SetActive(false);
	}
	public void TapOnUpgradeCarVisualsDamp() {
		upgradeCarMenu2Container.SetActive(false);

		setVisualsDampContainer.SetActive(true);
	}
	public void TapOnBackInUpgradeCarVisualsDamp() {
		upgradeCarMenu2Container.SetActive(true);

		setVisualsDampContainer.SetActive(false);
	}
	/// <summary>
	/// Opens the stats menu and shows the first unfinished stat hint, checking speed, accel, break
	/// and traction in that order; saved flags read 0 when missing. When all four are set, no stat
	/// hint appears.
	/// </summary>
	public void TapOnUpgradeCarStats() {
		upgradeCarMenu1Container.SetActive(false);
			
		setStatsContainer.SetActive(true);

		if(hintsContainer.activeSelf) {
			hintImage2.SetActive(false);
			if(PlayerPrefs.GetInt("HintSpeedDone") == 0) {
				hintImage3.SetActive(true);
			} else if(PlayerPrefs.GetInt("HintAccelDone") == 0) {
				hintImage4.SetActive(true);
			} else if(PlayerPrefs.GetInt("HintBreakDone") == 0) {
				hintImage5.SetActive(true);
			} else if(PlayerPrefs.GetInt("HintTractionDone") == 0) {
				hintImage6.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Back to the first upgrade menu: hint image 2 returns and all four stat hints are hidden.
	/// </summary>
	public void TapOnBackInUpgradeCarStats() {
		upgradeCarMenu1Container.SetActive(true);

		setStatsContainer.SetActive(false);

		if(hintsContainer.activeSelf) {
			hintImage2.SetActive(true);
			hintImage3.SetActive(false);
			hintImage4.SetActive(false);
			hintImage5.SetActive(false);
			hintImage6.SetActive(false);
		}
	}
	/// <summary>
	/// Shared confirm for every code in purchaseToConfirm. The remove-ads button is restored and
	/// the panel is closed before the switch, so every branch, successful or not, starts with the
	/// panel gone.
	/// </summary>
	public void TapOnConfirmCarStatsUpgrade() {
		if(!NewPersistentPlayerData.Instance.GetNoAds()) {
			removeAdsButton.SetActive(true);
		}
		carStatsUpgradeConfirmContainer.SetActive(false);
		switch(purchaseToConfirm) {
		case 0:
			// The Buy call spends cash and saves the colour; only on true are the label, car, lock
			// and checks updated.
			bool purchageOk = NewPersistentPlayerData.Instance.BuyGlassColor(purchaseColorToConfirm);
			if(purchageOk) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneGlassColor(theCar);
				Debug.Log("Покрасить в цвет " + purchaseColorToConfirm);
				// Colour numbers start at 1 for locks, so colour 5 clears slot 4.
				glassColorLocks[purchaseColorToConfirm - 1].SetActive(false);
				RefreshGlassColorChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		case 1:
			// Wheels colour purchase for the car that isPrioraNow reports now, which matches the
			// car shown when the colour was tapped unless the car was switched in between.
			bool purchageOk1 = NewPersistentPlayerData.Instance.BuyWheelsColor(purchaseColorToConfirm, isPrioraNow());
			if(purchageOk1) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneWheelsColor(theCar, isPrioraNow());
				Debug.Log("Покрасить в цвет " + purchaseColorToConfirm);
				wheelsColorLocks[purchaseColorToConfirm - 1].SetActive(false);
				RefreshWheelsColorChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		case 2:
			bool purchageOk2 = NewPersistentPlayerData.Instance.BuyBodyColor(purchaseColorToConfirm, isPrioraNow());
			if(purchageOk2) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneBodyColor(theCar, isPrioraNow());
				Debug.Log("Покрасить в цвет " + purchaseColorToConfirm);
				bodyColorLocks[purchaseColorToConfirm - 1].SetActive(false);
				RefreshBodyColorChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		case 3:
			bool purchageOk3 = NewPersistentPlayerData.Instance.BuyBackHeadlampsColor(purchaseColorToConfirm);
			if(purchageOk3) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneBackHeadlampsColor(theCar);
				Debug.Log("Покрасить в цвет " + purchaseColorToConfirm);
				backHeadlampsColorLocks[purchaseColorToConfirm - 1].SetActive(false);
				RefreshBackHeadlampsColorChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		case 4:
			bool purchageOk4 = NewPersistentPlayerData.Instance.BuyFrontHeadlampsColor(purchaseColorToConfirm);
			if(purchageOk4) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneFrontHeadlampsColor(theCar);
				Debug.Log("Покрасить в цвет " + purchaseColorToConfirm);
				frontHeadlampsColorLocks[purchaseColorToConfirm - 1].SetActive(false);
				RefreshFrontHeadlampsColorChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		case 5:
			// Damp purchases use purchaseDampToConfirm and the same minus-one lock offset; on
			// success the damp is retuned on theCar.
			bool purchageOk5 = NewPersistentPlayerData.Instance.BuyFrontDamp(purchaseDampToConfirm, isPrioraNow());
			if(purchageOk5) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneFrontDamp(theCar, isPrioraNow());
				Debug.Log("Сделать подвеску " + purchaseDampToConfirm);
				frontDampLocks[purchaseDampToConfirm - 1].SetActive(false);
				RefreshFrontDampChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		case 6:
			bool purchageOk6 = NewPersistentPlayerData.Instance.BuyBackDamp(purchaseDampToConfirm, isPrioraNow());
			if(purchageOk6) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneBackDamp(theCar, isPrioraNow());
				Debug.Log("Сделать подвеску " + purchaseDampToConfirm);
				backDampLocks[purchaseDampToConfirm - 1].SetActive(false);
				RefreshBackDampChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		case 7:
			// The hint step runs before the purchase, so the speed hint is marked done whether or
			// not the Buy succeeds.
			if(hintsContainer.activeSelf) {
				PlayerPrefs.SetInt("HintSpeedDone", 1);
				PlayerPrefs.Save();
				hintImage3.SetActive(false);
				// Right after the speed flag is set this first test fails, so the chain shows the
				// next unfinished hint. For example, with accel still 0, image 4 appears.
				if(PlayerPrefs.GetInt("HintSpeedDone") == 0) {
					hintImage3.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintAccelDone") == 0) {
					hintImage4.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintBreakDone") == 0) {
					hintImage5.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintTractionDone") == 0) {
					hintImage6.SetActive(true);
				} else {
					// All four stat hints are done, so the first hint set is closed for good.
					PlayerPrefs.SetInt("GarageHintsDone", 1);
					PlayerPrefs.Save();
					hintsContainer.SetActive(false);
				}
			}

			// On success the speed bar is resized from the new stat, and the plus button is hidden
			// once the stat reaches 100; at lower values it stays visible.
			bool purchageOk7 = NewPersistentPlayerData.Instance.BuyCarSpeedUpgrade(currentPickedCar);
			if(purchageOk7) {
				RefreshCash();
				// The bar width is the saved full width scaled by stat/100 and cut to an int. A
				// full width of 300 and speed 40 give 120.
				int indicatorWidth7 = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarSpeed(currentPickedCar) / 100f));
				carStatSpeedIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth7, carStatSpeedIndicatorRect.rectTransform.rect.height);

				if(NewPersistentPlayerData.Instance.GetCarSpeed(currentPickedCar) == 100) {
					carUpgradeSpeedPlusButton.SetActive(false);
				}
			} else {
				TapOnPrizeBox();
			}
			break;
		case 8:
			// Acceleration branch: same hint ladder with HintAccelDone set first, then the accel
			// purchase and bar update.
			if(hintsContainer.activeSelf) {
				PlayerPrefs.SetInt("HintAccelDone", 1);
				PlayerPrefs.Save();
				hintImage4.SetActive(false);
				if(PlayerPrefs.GetInt("HintSpeedDone") == 0) {
					hintImage3.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintAccelDone") == 0) {
					hintImage4.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintBreakDone") == 0) {
					hintImage5.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintTractionDone") == 0) {
					hintImage6.SetActive(true);
				} else {
					PlayerPrefs.SetInt("GarageHintsDone", 1);
					PlayerPrefs.Save();
					hintsContainer.SetActive(false);
				}
			}

			bool purchageOk8 = NewPersistentPlayerData.Instance.BuyCarAccelUpgrade(currentPickedCar);
			if(purchageOk8) {
				RefreshCash();
				int indicatorWidth8 = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarAccel(currentPickedCar) / 100f));
				carStatAccelIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth8, carStatAccelIndicatorRect.rectTransform.rect.height);

				if(NewPersistentPlayerData.Instance.GetCarAccel(currentPickedCar) == 100) {
					carUpgradeAccelPlusButton.SetActive(false);
				}
			} else {
				TapOnPrizeBox();
			}
			break;
		case 9:
			// Break branch: sets HintBreakDone, runs the ladder, then buys and resizes the break
			// bar.
			if(hintsContainer.activeSelf) {
				PlayerPrefs.SetInt("HintBreakDone", 1);
				PlayerPrefs.Save();
				hintImage5.SetActive(false);
				if(PlayerPrefs.GetInt("HintSpeedDone") == 0) {
					hintImage3.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintAccelDone") == 0) {
					hintImage4.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintBreakDone") == 0) {
					hintImage5.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintTractionDone") == 0) {
					hintImage6.SetActive(true);
				} else {
					PlayerPrefs.SetInt("GarageHintsDone", 1);
					PlayerPrefs.Save();
					hintsContainer.SetActive(false);
				}
			}

			bool purchageOk9 = NewPersistentPlayerData.Instance.BuyCarBreakUpgrade(currentPickedCar);
			if(purchageOk9) {
				RefreshCash();
				int indicatorWidth9 = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarBreak(currentPickedCar) / 100f));
				carStatBreakIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth9, carStatBreakIndicatorRect.rectTransform.rect.height);

				if(NewPersistentPlayerData.Instance.GetCarBreak(currentPickedCar) == 100) {
					carUpgradeBreakPlusButton.SetActive(false);
				}
			} else {
				TapOnPrizeBox();
			}
			break;
		case 10:
			// Traction branch. When it finishes the first hint set, it also starts the second set
			// unless GarageHints2Done is 1.
			if(hintsContainer.activeSelf) {
				PlayerPrefs.SetInt("HintTractionDone", 1);
				PlayerPrefs.Save();
				hintImage6.SetActive(false);
				if(PlayerPrefs.GetInt("HintSpeedDone") == 0) {
					hintImage3.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintAccelDone") == 0) {
					hintImage4.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintBreakDone") == 0) {
					hintImage5.SetActive(true);
				} else if(PlayerPrefs.GetInt("HintTractionDone") == 0) {
					hintImage6.SetActive(true);
				} else {
					PlayerPrefs.SetInt("GarageHintsDone", 1);
					PlayerPrefs.Save();
					hintsContainer.SetActive(false);
					if(PlayerPrefs.GetInt("GarageHints2Done") == 0) {
						hintsContainer2.SetActive(true);
						hintImage7.SetActive(false);
						hintImage8.SetActive(false);
						hintImage9.SetActive(false);
						// Resumes the second set at its saved step: 0 shows image 7, 1 shows image
						// 8 and 2 shows image 9; any other value leaves all three hidden.
						switch(PlayerPrefs.GetInt("GarageHints2Progress")) {
						case 0:
							hintImage7.SetActive(true);
							break;
						case 1:
							hintImage8.SetActive(true);
							break;
						case 2:
							hintImage9.SetActive(true);
							break;
						}
					}
				}
			}

			bool purchageOk10 = NewPersistentPlayerData.Instance.BuyCarTractionUpgrade(currentPickedCar);
			if(purchageOk10) {
				RefreshCash();
				int indicatorWidth10 = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarTraction(currentPickedCar) / 100f));
				carStatTractionIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth10, carStatTractionIndicatorRect.rectTransform.rect.height);

				if(NewPersistentPlayerData.Instance.GetCarTraction(currentPickedCar) == 100) {
					carUpgradeTractionPlusButton.SetActive(false);
				}
			} else {
				TapOnPrizeBox();
			}
			break;
		case 11:
			// Wheels purchase: on success rims and wheels colour are retuned and lock slot
			// wheels-1 is hidden.
			bool purchageOk11 = NewPersistentPlayerData.Instance.BuyWheels(purchaseWheelsToConfirm, isPrioraNow());
			if(purchageOk11) {
				RefreshCash();
				Ta4kaTuning.Instance.TuneRims(theCar, isPrioraNow());
				Ta4kaTuning.Instance.TuneWheelsColor(theCar, isPrioraNow());
				Debug.Log("Сделать колеса " + purchaseWheelsToConfirm);
				wheelsLocks[purchaseWheelsToConfirm - 1].SetActive(false);
				RefreshWheelsChecks();
			} else {
				TapOnPrizeBox();
			}
			break;
		}
	}
	/// <summary>
	/// Cancels the shared confirm panel. pendingToConfirm is not cleared; the next tap sets it
	/// again.
	/// </summary>
	public void TapOnUnconfirmCarStatsUpgrade() {
		carStatsUpgradeConfirmContainer.SetActive(false);
		if(!NewPersistentPlayerData.Instance.GetNoAds()) {
			removeAdsButton.SetActive(true);
		}
		// Only stat codes 7 to 10 come from the stats menu, whose tap handlers hid the hints, so
		// only those bring back the next unfinished stat hint.
		if(hintsContainer.activeSelf && purchaseToConfirm >= 7 && purchaseToConfirm <= 10) {
			hintImage2.SetActive(false);
			if(PlayerPrefs.GetInt("HintSpeedDone") == 0) {
				hintImage3.SetActive(true);
			} else if(PlayerPrefs.GetInt("HintAccelDone") == 0) {
				hintImage4.SetActive(true);
			} else if(PlayerPrefs.GetInt("HintBreakDone") == 0) {
				hintImage5.SetActive(true);
			} else if(PlayerPrefs.GetInt("HintTractionDone") == 0) {
				hintImage6.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Spends cash to remove ads. On success the shop closes, the banner hint is hidden, and the
	/// button is hidden once more when ads are still reported on. On failure the shop closes and
	/// the prize box panel opens.
	/// </summary>
	public void TapOnRemoveAdsForCash() {
		bool purchageOk = NewPersistentPlayerData.Instance.BuyNoAdsForCash();
		if(purchageOk) {
			RefreshCash();
			TapOnBackInInappShop();
			clickOnBannerHint.SetActive(false);
			if(!NewPersistentPlayerData.Instance.GetNoAds()) {
				removeAdsButton.SetActive(false);
			}
		} else {
			TapOnBackInInappShop();
			TapOnPrizeBox();
		}
	}
	/// <summary>
	/// Only starts product 0 through IAPDirector; nothing in this method updates the ad button or
	/// cash.
	/// </summary>
	public void TapOnRemoveAdsForRealMoney() {
		IAPDirector.Instance.BuyConsumable(0);
	}
	/// <summary>
	/// Resets the box to closed with all prizes hidden, then asks for a rewarded ad; the prize
	/// itself comes later through SDKRewardAd.
	/// </summary>
	public void TapOnOpenPrizeBox() {
		prizeBox.SetActive(true);
		prize1.SetActive(false);
		prize2.SetActive(false);
		prize3.SetActive(false);
		prize4.SetActive(false);
		prize5.SetActive(false);
		prize6.SetActive(false);

		PlayPrizeBoxAd();
	}
	/// <summary>
	/// Thin wrapper that logs and requests a rewarded video from AdToAppDemoGUI.
	/// </summary>
	void PlayPrizeBoxAd ()
	{
		Debug.Log ("Trying to play rewarded video ad");

		AdToAppDemoGUI.Instance.ShowRewarded();
	}
	/// <summary>
	/// Rolls one of five rewards with these odds: 40% for 50, 30% for 100, 22% for 250, 7% for 1000
	/// and 1% for 15000. Each reward shows its prize image, updates the cash label and reports the
	/// amount to AnalyticsDirector.TryLuck.
	/// </summary>
	void OpenPrize() {
		// The integer overload returns 0 to 999. A roll of 935 falls in 920 to 989, which gives
		// prize4 and 1000 cash.
		int random = Random.Range(0, 1000);
		if(random >= 0 && random < 400) {
			prize1.SetActive(true);
			NewPersistentPlayerData.Instance.RewardPlayerWithCash(50);

			RefreshCash();

			AnalyticsDirector.Instance.TryLuck (50);
		} else if(random >= 400 && random < 700) {
			prize2.SetActive(true);
			NewPersistentPlayerData.Instance.RewardPlayerWithCash(100);

			RefreshCash();

			AnalyticsDirector.Instance.TryLuck (100);
		} else if(random >= 700 && random < 920) {
			prize3.SetActive(true);
			NewPersistentPlayerData.Instance.RewardPlayerWithCash(250);

			RefreshCash();

			AnalyticsDirector.Instance.TryLuck (250);
		} else if(random >= 920 && random < 990) {
			prize4.SetActive(true);
			NewPersistentPlayerData.Instance.RewardPlayerWithCash(1000);

			RefreshCash();

			AnalyticsDirector.Instance.TryLuck (1000);
		} else {
			prize5.SetActive(true);
			NewPersistentPlayerData.Instance.RewardPlayerWithCash(15000);

			RefreshCash();

			AnalyticsDirector.Instance.TryLuck (15000);
		}
	}
	/// <summary>
	/// Toggles the free look view, using the free camera's active state as the flag. Leaving it
	/// restores the main camera, play button, upgrade controls, cash and whichever hint set is
	/// still unfinished. Entering it hides them all.
	/// </summary>
	public void TapOnFreeCamera() {
		if(freeCamera.gameObject.activeSelf) {
			SetCameraToMain();
			playButton.SetActive(true);
			upgradeCarContainer.SetActive(true);
			if(PlayerPrefs.GetInt("GarageHintsDone") != 1) {
				hintsContainer.SetActive(true);
			}
			// The second hint set returns only after the first set is done and while the second is
			// not.
			if(PlayerPrefs.GetInt("GarageHintsDone") == 1 && PlayerPrefs.GetInt("GarageHints2Done") != 1) {
				hintsContainer2.SetActive(true);
			}
			cashContainer.SetActive(true);
		} else {
			SetCameraToFree();
			playButton.SetActive(false);
			upgradeCarContainer.SetActive(false);
			if(PlayerPrefs.GetInt("GarageHintsDone") != 1) {
				hintsContainer.SetActive(false);
			}
			if(PlayerPrefs.GetInt("GarageHints2Done") != 1) {
				hintsContainer2.SetActive(false);
			}
			cashContainer.SetActive(false);
		}
	}
	/// <summary>
	/// Sets both the locked and unlocked state for wheels and body colours 1 to 8, so switching
	/// cars re-locks colours that only the other car owns. Glass and headlamp locks are not touched
	/// here.
	/// </summary>
	void initColorLocks() {
		for(int i = 1; i < 9; i++) {
			if(NewPersistentPlayerData.Instance.GetIsWheelsColorOpened(i, isPrioraNow())) {
				wheelsColorLocks[i - 1].SetActive(false);
			} else {
				wheelsColorLocks[i - 1].SetActive(true);
			}
		}

		for(int i = 1; i < 9; i++) {
			if(NewPersistentPlayerData.Instance.GetIsBodyColorOpened(i, isPrioraNow())) {
				bodyColorLocks[i - 1].SetActive(false);
			} else {
				bodyColorLocks[i - 1].SetActive(true);
			}
		}
	}
	/// <summary>
	/// Front and back damps 1 to 4, checked for the current car; each lock is set on or off
	/// explicitly.
	/// </summary>
	void initDampLocks() {
		for(int i = 1; i < 5; i++) {
			if(NewPersistentPlayerData.Instance.GetIsFrontDampOpened(i, isPrioraNow())) {
				frontDampLocks[i - 1].SetActive(false);
			} else {
				frontDampLocks[i - 1].SetActive(true);
			}
		}

		for(int i = 1; i < 5; i++) {
			if(NewPersistentPlayerData.Instance.GetIsBackDampOpened(i, isPrioraNow())) {
				backDampLocks[i - 1].SetActive(false);
			} else {
				backDampLocks[i - 1].SetActive(true);
			}
		}
	}
	/// <summary>
	/// Wheels 1 to 4 for the current car, with both lock states set, as in the other per-car loops.
	/// </summary>
	void initWheelsLocks() {
		for(int i = 1; i < 5; i++) {
			if(NewPersistentPlayerData.Instance.GetIsWheelsOpened(i, isPrioraNow())) {
				wheelsLocks[i - 1].SetActive(false);
			} else {
				wheelsLocks[i - 1].SetActive(true);
			}
		}
	}
	/// <summary>
	/// Resizes all four stat bars for currentPickedCar and sets each plus button's visibility both
	/// ways. That matters when switching cars, since one car may be maxed and the other not.
	/// </summary>
	void initCarStats() {

		// Example: with a full width of 300, accel 100 gives 300 and hides the plus button, while
		// accel 55 gives 165.
		int indicatorWidth = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarSpeed(currentPickedCar) / 100f));
		carStatSpeedIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth, carStatSpeedIndicatorRect.rectTransform.rect.height);

		if(NewPersistentPlayerData.Instance.GetCarSpeed(currentPickedCar) == 100) {
			carUpgradeSpeedPlusButton.SetActive(false);
		} else {
			carUpgradeSpeedPlusButton.SetActive(true);
		}

		indicatorWidth = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarAccel(currentPickedCar) / 100f));
		carStatAccelIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth, carStatAccelIndicatorRect.rectTransform.rect.height);

		if(NewPersistentPlayerData.Instance.GetCarAccel(currentPickedCar) == 100) {
			carUpgradeAccelPlusButton.SetActive(false);
		} else {
			carUpgradeAccelPlusButton.SetActive(true);
		}

		indicatorWidth = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarBreak (currentPickedCar) / 100f));
		carStatBreakIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth, carStatBreakIndicatorRect.rectTransform.rect.height);

		if(NewPersistentPlayerData.Instance.GetCarBreak(currentPickedCar) == 100) {
			carUpgradeBreakPlusButton.SetActive(false);
		} else {
			carUpgradeBreakPlusButton.SetActive(true);
		}

		indicatorWidth = (int)(carStatsIndicatorOriginalSize.x * (NewPersistentPlayerData.Instance.GetCarTraction(currentPickedCar) / 100f));
		carStatTractionIndicatorRect.rectTransform.sizeDelta = new Vector2(indicatorWidth, carStatTractionIndicatorRect.rectTransform.rect.height);

		if(NewPersistentPlayerData.Instance.GetCarTraction(currentPickedCar) == 100) {
			carUpgradeTractionPlusButton.SetActive(false);
		} else {
			carUpgradeTractionPlusButton.SetActive(true);
		}
	}
	/// <summary>
	/// Mission locks are only ever hidden, never re-shown, because mission ownership does not
	/// depend on which car is picked. The loop bounds cover missions 1 to 4 for time and radar and
	/// 1 to 5 for trial.
	/// </summary>
	void initRacingMissionLocks() {
		for(int i = 1; i < 5; i++) {
			if(NewPersistentPlayerData.Instance.GetIsTimeRacingMissionOpened(i)) {
				timeRacingMissionLocks[i - 1].SetActive(false);
			}
		}
		for(int i = 1; i < 5; i++) {
			if(NewPersistentPlayerData.Instance.GetIsRadarRacingMissionOpened(i)) {
				radarRacingMissionLocks[i - 1].SetActive(false);
			}
		}
		for(int i = 1; i < 6; i++) {
			if(NewPersistentPlayerData.Instance.GetIsTrialRacingMissionOpened(i)) {
				trialRacingMissionLocks[i - 1].SetActive(false);
			}
		}
		// The three free ride locks are single objects, each cleared when its map is opened.
		if(NewPersistentPlayerData.Instance.GetIsFreeRideMissionOpened()) {
			freeRideMissionLock.SetActive(false);
		}
		if(NewPersistentPlayerData.Instance.GetIsFreeRidePromzonaMissionOpened()) {
			freeRidePromzonaLock.SetActive(false);
		}
		if(NewPersistentPlayerData.Instance.GetIsFreeRideSkateparkMissionOpened()) {
			freeRideSkateparkLock.SetActive(false);
		}
	}
	/// <summary>
	/// Reads the saved cash total and shows it; called after every successful purchase or reward.
	/// </summary>
	void RefreshCash() {
		cashIndicatorText.text = NewPersistentPlayerData.Instance.GetPlayerCash().ToString();
	}
	/// <summary>
	/// Hides every glass check, then shows the one at the picked colour number. That number is used
	/// as a direct index, so it must stay below the array length.
	/// </summary>
	void RefreshGlassColorChecks() {
		for(int i = 0; i < glassColorChecks.Length; i++) {
			glassColorChecks[i].SetActive(false);
		}
		glassColorChecks[NewPersistentPlayerData.Instance.GetPickedGlassColor()].SetActive(true);
	}
	/// <summary>
	/// Same pattern for wheels colour, using the current car's picked value.
	/// </summary>
	void RefreshWheelsColorChecks() {
		for(int i = 0; i < wheelsColorChecks.Length; i++) {
			wheelsColorChecks[i].SetActive(false);
		}
		wheelsColorChecks[NewPersistentPlayerData.Instance.GetPickedWheelsColor(isPrioraNow())].SetActive(true);
	}
	void RefreshBodyColorChecks() {
		for(int i = 0; i < bodyColorChecks.Length; i++) {
			bodyColorChecks[i].SetActive(false);
		}
		bodyColorChecks[NewPersistentPlayerData.Instance.GetPickedBodyColor(isPrioraNow())].SetActive(true);
	}
	void RefreshBackHeadlampsColorChecks() {
		for(int i = 0; i < backHeadlampsColorChecks.Length; i++) {
			backHeadlampsColorChecks[i].SetActive(false);
		}
		backHeadlampsColorChecks[NewPersistentPlayerData.Instance.GetPickedBackHeadlampsColor()].SetActive(true);
	}
	void RefreshFrontHeadlampsColorChecks() {
		for(int i = 0; i < frontHeadlampsColorChecks.Length; i++) {
			frontHeadlampsColorChecks[i].SetActive(false);
		}
		frontHeadlampsColorChecks[NewPersistentPlayerData.Instance.GetPickedFrontHeadlampsColor()].SetActive(true);
	}
	void RefreshFrontDampChecks() {
		for(int i = 0; i < frontDampChecks.Length; i++) {
			frontDampChecks[i].SetActive(false);
		}
		frontDampChecks[NewPersistentPlayerData.Instance.GetPickedFrontDamp(isPrioraNow())].SetActive(true);
	}
	void RefreshBackDampChecks() {
		for(int i = 0; i < backDampChecks.Length; i++) {
			backDampChecks[i].SetActive(false);
		}
		backDampChecks[NewPersistentPlayerData.Instance.GetPickedBackDamp(isPrioraNow())].SetActive(true);
	}
	void RefreshWheelsChecks() {
		for(int i = 0; i < wheelsChecks.Length; i++) {
			wheelsChecks[i].SetActive(false);
		}
		wheelsChecks[NewPersistentPlayerData.Instance.GetPickedWheels(isPrioraNow())].SetActive(true);
	}
	/// <summary>
	/// Rebuilds all locks, bars and checks for the current car. Callers must set theCar and
	/// currentPickedCar first. initCarStats uses carStatsIndicatorOriginalSize, so Start captures
	/// that width before the first call.
	/// </summary>
	void RefreshLocksAndChecks() {
		initColorLocks();
		initDampLocks();
		initWheelsLocks();
		initCarStats();
		initRacingMissionLocks();

		RefreshGlassColorChecks();
		RefreshWheelsColorChecks();
		RefreshBodyColorChecks();
		RefreshBackHeadlampsColorChecks();
		RefreshFrontHeadlampsColorChecks();
		RefreshFrontDampChecks();
		RefreshBackDampChecks();
		RefreshWheelsChecks();
	}
	// Use this for initialization
	void Start () {
		// Must be set before anything else uses NewGarageDirector.Instance.
		Instance = this;

		// Saved data is refreshed before any getter below reads it.
		NewPersistentPlayerData.Instance.Refresh();

		// The first car is shown by default, matching currentPickedCar's default of 0; isPrioraNow
		// needs theCar set before the refresh below.
		theCar = theCarShesterka;

		RefreshCash();

		// The second car's price is written once here because it does not change during the scene.
		unlockPrioraPriceText.text = NewPersistentPlayerData.Instance.GetPrioraPrice().ToString();

		if(NewPersistentPlayerData.Instance.GetNoAds()) {
			removeAdsButton.SetActive(false);
			clickOnBannerHint.SetActive(false);
		}

		// Captured from the speed bar before RefreshLocksAndChecks resizes it. Reading it later
		// would give a shortened width and scale every bar down.
		carStatsIndicatorOriginalSize = new Vector2(carStatSpeedIndicatorRect.rectTransform.rect.width, carStatSpeedIndicatorRect.rectTransform.rect.height);

		RefreshLocksAndChecks();

		// The false flag matches isPrioraNow being false for the car set above.
		Ta4kaTuning.Instance.TuneThisCar(theCarShesterka, false);

		SetCameraToMain();

		// With the first hint set done, it is hidden, and the second set either stays hidden or
		// resumes at its saved step. Otherwise the second set and stat hints 2 to 6 are hidden,
		// leaving hintsContainer and hint image 1 as the scene has them.
		if(PlayerPrefs.GetInt("GarageHintsDone") == 1) {
			hintsContainer.SetActive(false);
			if(PlayerPrefs.GetInt("GarageHints2Done") == 1) {
				hintsContainer2.SetActive(false);
			} else {
				hintImage7.SetActive(false);
				hintImage8.SetActive(false);
				hintImage9.SetActive(false);
				switch(PlayerPrefs.GetInt("GarageHints2Progress")) {
				case 0:
					hintImage7.SetActive(true);
					break;
				case 1:
					hintImage8.SetActive(true);
					break;
				case 2:
					hintImage9.SetActive(true);
					break;
				}
			}
		} else {
			hintsContainer2.SetActive(false);
			hintImage2.SetActive(false);
			hintImage3.SetActive(false);
			hintImage4.SetActive(false);
			hintImage5.SetActive(false);
			hintImage6.SetActive(false);
		}

		// The banner starts only while ads are on; scene loads from the mission handlers remove
		// it.
		if(!NewPersistentPlayerData.Instance.GetNoAds()) {
			//start sdk banner
			AdToAppDemoGUI.Instance.ShowBanner();
		}
	}
	/// <summary>
	/// Each SetCameraTo method turns both the Camera component and its GameObject on for one view
	/// and off for the other seven, so exactly one garage camera renders at a time.
	/// </summary>
	void SetCameraToMain() {
		mainCamera.enabled = true;
		mainCamera.gameObject.SetActive(true);

		wheelsAndFrontDampCamera.enabled = false;
		wheelsAndFrontDampCamera.gameObject.SetActive(false);

		backDampCamera.enabled = false;
		backDampCamera.gameObject.SetActive(false);

		glassColorCamera.enabled = false;
		glassColorCamera.gameObject.SetActive(false);

		bodyColorCamera.enabled = false;
		bodyColorCamera.gameObject.SetActive(false);

		backHeadlampsCamera.enabled = false;
		backHeadlampsCamera.gameObject.SetActive(false);

		frontHeadlampsCamera.enabled = false;
		frontHeadlampsCamera.gameObject.SetActive(false);

		freeCamera.enabled = false;
		freeCamera.gameObject.SetActive(false);
	}
	/// <summary>
	/// Wheels and front damp share this view; it is used by wheels colour, rims and front damp
	/// taps.
	/// </summary>
	void SetCameraToWheelsAndFrontDamp() {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);

		wheelsAndFrontDampCamera.enabled = true;
		wheelsAndFrontDampCamera.gameObject.SetActive(true);

		backDampCamera.enabled = false;
		backDampCamera.gameObject.SetActive(false);

		glassColorCamera.enabled = false;
		glassColorCamera.gameObject.SetActive(false);

		bodyColorCamera.enabled = false;
		bodyColorCamera.gameObject.SetActive(false);

		backHeadlampsCamera.enabled = false;
		backHeadlampsCamera.gameObject.SetActive(false);

		frontHeadlampsCamera.enabled = false;
		frontHeadlampsCamera.gameObject.SetActive(false);

		freeCamera.enabled = false;
		freeCamera.gameObject.SetActive(false);
	}
	/// <summary>
	/// View used by back damp taps.
	/// </summary>
	void SetCameraToBackDamp() {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);

		wheelsAndFrontDampCamera.enabled = false;
		wheelsAndFrontDampCamera.gameObject.SetActive(false);

		backDampCamera.enabled = true;
		backDampCamera.gameObject.SetActive(true);

		glassColorCamera.enabled = false;
		glassColorCamera.gameObject.SetActive(false);

		bodyColorCamera.enabled = false;
		bodyColorCamera.gameObject.SetActive(false);

		backHeadlampsCamera.enabled = false;
		backHeadlampsCamera.gameObject.SetActive(false);

		frontHeadlampsCamera.enabled = false;
		frontHeadlampsCamera.gameObject.SetActive(false);

		freeCamera.enabled = false;
		freeCamera.gameObject.SetActive(false);
	}
	/// <summary>
	/// View used by glass colour taps.
	/// </summary>
	void SetCameraToGlassColor() {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);

		wheelsAndFrontDampCamera.enabled = false;
		wheelsAndFrontDampCamera.gameObject.SetActive(false);

		backDampCamera.enabled = false;
		backDampCamera.gameObject.SetActive(false);

		glassColorCamera.enabled = true;
		glassColorCamera.gameObject.SetActive(true);

		bodyColorCamera.enabled = false;
		bodyColorCamera.gameObject.SetActive(false);

		backHeadlampsCamera.enabled = false;
		backHeadlampsCamera.gameObject.SetActive(false);

		frontHeadlampsCamera.enabled = false;
		frontHeadlampsCamera.gameObject.SetActive(false);

		freeCamera.enabled = false;
		freeCamera.gameObject.SetActive(false);
	}
	/// <summary>
	/// View used by body colour taps.
	/// </summary>
	void SetCameraToBodyColor() {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);

		wheelsAndFrontDampCamera.enabled = false;
		wheelsAndFrontDampCamera.gameObject.SetActive(false);

		backDampCamera.enabled = false;
		backDampCamera.gameObject.SetActive(false);

		glassColorCamera.enabled = false;
		glassColorCamera.gameObject.SetActive(false);

		bodyColorCamera.enabled = true;
		bodyColorCamera.gameObject.SetActive(true);

		backHeadlampsCamera.enabled = false;
		backHeadlampsCamera.gameObject.SetActive(false);

		frontHeadlampsCamera.enabled = false;
		frontHeadlampsCamera.gameObject.SetActive(false);

		freeCamera.enabled = false;
		freeCamera.gameObject.SetActive(false);
	}
	/// <summary>
	/// View used by back headlamps taps.
	/// </summary>
	void SetCameraToBackHeadlampsColor() {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);

		wheelsAndFrontDampCamera.enabled = false;
		wheelsAndFrontDampCamera.gameObject.SetActive(false);

		backDampCamera.enabled = false;
		backDampCamera.gameObject.SetActive(false);

		glassColorCamera.enabled = false;
		glassColorCamera.gameObject.SetActive(false);

		bodyColorCamera.enabled = false;
		bodyColorCamera.gameObject.SetActive(false);

		backHeadlampsCamera.enabled = true;
		backHeadlampsCamera.gameObject.SetActive(true);

		frontHeadlampsCamera.enabled = false;
		frontHeadlampsCamera.gameObject.SetActive(false);

		freeCamera.enabled = false;
		freeCamera.gameObject.SetActive(false);
	}
	/// <summary>
	/// View used by front headlamps taps.
	/// </summary>
	void SetCameraToFrontHeadlampsColor() {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);

		wheelsAndFrontDampCamera.enabled = false;
		wheelsAndFrontDampCamera.gameObject.SetActive(false);

		backDampCamera.enabled = false;
		backDampCamera.gameObject.SetActive(false);

		glassColorCamera.enabled = false;
		glassColorCamera.gameObject.SetActive(false);

		bodyColorCamera.enabled = false;
		bodyColorCamera.gameObject.SetActive(false);

		backHeadlampsCamera.enabled = false;
		backHeadlampsCamera.gameObject.SetActive(false);

		frontHeadlampsCamera.enabled = true;
		frontHeadlampsCamera.gameObject.SetActive(true);

		freeCamera.enabled = false;
		freeCamera.gameObject.SetActive(false);
	}
	/// <summary>
	/// Free look view; TapOnFreeCamera reads this camera's active state to tell which way to
	/// toggle.
	/// </summary>
	void SetCameraToFree() {
		mainCamera.enabled = false;
		mainCamera.gameObject.SetActive(false);

		wheelsAndFrontDampCamera.enabled = false;
		wheelsAndFrontDampCamera.gameObject.SetActive(false);

		backDampCamera.enabled = false;
		backDampCamera.gameObject.SetActive(false);

		glassColorCamera.enabled = false;
		glassColorCamera.gameObject.SetActive(false);

		bodyColorCamera.enabled = false;
		bodyColorCamera.gameObject.SetActive(false);

		backHeadlampsCamera.enabled = false;
		backHeadlampsCamera.gameObject.SetActive(false);

		frontHeadlampsCamera.enabled = false;
		frontHeadlampsCamera.gameObject.SetActive(false);

		freeCamera.enabled = true;
		freeCamera.gameObject.SetActive(true);
	}
	/// <summary>
	/// Reference comparison of the shown car with theCarPriora; per-car saved data and tuning calls
	/// use it to pick the car's slot.
	/// </summary>
	private bool isPrioraNow() {
		return theCar == theCarPriora;
	}
}
