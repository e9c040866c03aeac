// The gameplay scenes reached from the main menu through the garage as a player does:
// the spawned car, the game menus, the speedometer, the ad notifier, the time, trial and radar races
// with their rules, the race labels, and the moving cameras, pointers and pulsing button.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Drives the game through the host's text commands, then checks scene objects, labels, printed
	/// lines and PlayerPrefs. Every test inherits a fresh first run in English with random seed 1.
	/// Expected cash is always read as a difference from Cash taken just before the step, so
	/// earlier rewards in the same test do not matter.
	/// </summary>
	public class GameplayTests : GameTest
	{
		/// <summary>
		/// Prefixes for tap commands aimed at the garage, the in-race menus, and the time and trial
		/// directors. A test appends a method name and an optional argument, as in M +
		/// "TapOnLoadAnotherScene garageScene".
		/// </summary>
		const string G = "tap NewGarageDirector.", M = "tap GameMenusDirectorScript.", T = "tap TimeRacingGameplayDirector.", R = "tap TrialRacingGameplayDirector.";

		/// <summary>
		/// Lowers only the first letter of the kind, so Scene("Time", 2) gives timeRacingGameplay2.
		/// Scene n is mission n, while that mission's PlayerPrefs keys use index n − 1.
		/// </summary>
		static string Scene(string kind, int n) => char.ToLower(kind[0]) + kind.Substring(1) + "RacingGameplay" + n;

		/// <summary>The prize-box cash that the printed TryLuck event reports.</summary>
		static int Prize(string printed) => int.Parse(printed.Split('\n').Single(l => l.StartsWith("Analytics: TryLuck")).Split('=')[1]);

		/// <summary>Main menu, garage, mission list, race 1; a later race by the next-mission load.</summary>
		string ToRace(string kind, int n = 1)
		{
			// The garage list always gives mission 0. A later mission is reached by loading its
			// scene from inside race 1's menus.
			string printed = Run("tap MainmenuDirector.pressPlay", G + "TapOnStartButton",
				G + $"TapOnPick{kind}RacingMissions", G + $"TapOn{kind}RacingMission 0");
			if (n > 1)
				printed += Run(M + "TapOnLoadAnotherScene " + Scene(kind, n));
			// Stops the test at once if the taps ended in another scene, so no later assert is
			// checked against the wrong race.
			Assert.Equal(Scene(kind, n), Player.ActiveScene);
			return printed;
		}

		/// <summary>
		/// The free-ride pick button is tapped twice before mission 0 is chosen, and no race
		/// director is driven. The speedometer and ad-timer tests use this to get a running car
		/// with nothing else to drive.
		/// </summary>
		string ToFreeRide() => Run("tap MainmenuDirector.pressPlay", G + "TapOnStartButton",
			G + "TapOnPickFreeRideMission", G + "TapOnPickFreeRideMission", G + "TapOnFreeRideMission 0");

		/// <summary>The briefing's play button, then 12.2 s of race through the checkpoints at kmh.</summary>
		string DriveRace(string kind, int kmh = 0) => Run(M + "TapOnStartMission", $"tap {kind}RacingGameplayDirector.ShowMainQuest",
			kind == "Radar" ? "wait 0.05" : $"tap {kind}RacingGameplayDirector.StartRaceTimer", "wait 12", $"speed {kmh}",
			"drive checkpoint1", "drive checkpoint2", "drive checkpoint3");

		/// <summary>Starts time race 1 and drives to its 60 s limit (still in time).</summary>
		string ToTimeLimit() => ToRace("Time") + Run(M + "TapOnStartMission", T + "ShowMainQuest", T + "StartRaceTimer", "wait 20", "wait 20", "wait 19.95");

		/// <summary>One frame past the limit: 60.05 s.</summary>
		string FailTimeRace() => ToTimeLimit() + Run("wait 0.05");

		/// <summary>
		/// These are read anew on every use. After a scene load they return the new scene's car and
		/// directors, not the ones a test saw earlier.
		/// </summary>
		static GameObject Car => GameplayDirector.Instance.theCar;
		static GameMenusDirectorScript Menus => Find<GameMenusDirectorScript>();
		static TimeRacingGameplayDirector TimeRace => Find<TimeRacingGameplayDirector>();
		static TrialRacingGameplayDirector TrialRace => Find<TrialRacingGameplayDirector>();
		static RadarRacingGameplayDirector RadarRace => Find<RadarRacingGameplayDirector>();
		/// <summary>
		/// The tests treat the vehicle controller being enabled as the car being drivable. Pausing
		/// and both kinds of race end turn it off.
		/// </summary>
		static bool Running => Car.GetComponent<EVP.VehicleController>().enabled;
		static DriveControllerScript Drive => Car.GetComponent<DriveControllerScript>();

		/// <summary>
		/// The time row keeps the singleton and expects the shesterka car, with damage and the
		/// plain damper key. The radar row destroys the singleton first and expects the no-damage
		/// priora, read from the priora keys. Both expect a suspension distance of 0.045 from saved
		/// value 3.
		/// </summary>
		[Theory]
		[InlineData("Time", false, "shesterka(Clone)", true, "Rim3")]
		[InlineData("Radar", true, "prioraNoDamage(Clone)", false, "Rim5")]
		public void GameplayOpeningSpawnsThePickedCarTunedFromSavedPicksWithArrowAndTicks(string kind, bool noSingleton, string car, bool damage, string rim)
		{
			PlayerPrefs.SetInt("pickedWheel", 2);
			PlayerPrefs.SetInt("pickedWheelPriora", 4);
			PlayerPrefs.SetInt(noSingleton ? "pickedFrontDampPriora" : "pickedFrontDamp", 3);
			if (noSingleton)
				UnityEngine.Object.Destroy(DontDestroySingleton.Instance.gameObject);
			string printed = ToRace(kind);
			var director = Find<GameplayDirector>();
			Assert.Equal(car, Car.name);
			Assert.Equal(damage, Car.GetComponent<EVP.VehicleDamage>().enabled);
			// Pick 2 shows Rim3 and pick 4 shows Rim5, so the visible rim is the saved index plus
			// one.
			Assert.True(director.Search(Car.transform, rim).gameObject.activeSelf);
			Assert.Equal(0.045f, director.Search(Car.transform, "WheelFL").GetComponent<WheelCollider>().suspensionDistance);
			Assert.Equal("FPView", director.FPView.name);
			Assert.Same(Car.transform, director.FPView.parent);

			// Places the car so the arrow's follow is measurable: 29 s later the arrow is expected
			// at the car's x and z and 2.3 higher, at (5, 3.3, 7).
			Car.transform.position = new Vector3(5f, 1f, 7f);
			printed += Run("wait 20", "wait 9");
			var arrow = director.greenArrow.transform.localPosition;
			Assert.Equal((5f, 3.3f, 7f), (arrow.x, arrow.y, arrow.z));
			// No tick has fired at 29 s. The first GameplayTick is expected at 30 s and the next
			// at 60 s, both counted from the scene's start, so each reports its total seconds.
			Assert.DoesNotContain("GameplayTick", printed);
			printed += Run("wait 1");
			Assert.Contains("Analytics: GameplayTick secondsOfGameplay=30", printed);
			printed += Run("wait 20", "wait 11");
			Assert.Contains("Analytics: GameplayTick secondsOfGameplay=60", printed);
			NoErrors(printed);
		}

		/// <summary>
		/// Checks that the menus pay out rewards, pause and unpause the car, open the shop and
		/// prize box, and load another scene. Each step's cash change is asserted on its own.
		/// </summary>
		[Fact]
		public void GameMenusPauseStartHintsShopPrizeBoxQuestRewardsRepairAndLoad()
		{
			ToRace("Time");
			var m = Menus;
			NewPersistentPlayerData.Instance.RewardPlayerWithCash(1000);
			int cash = Cash;
			// The method name is tapped exactly as it stands. The test expects it to add 150 cash,
			// refresh the cash label and play the reward sound.
			string printed = Run(M + "fsdfsdf");
			Assert.Equal(cash + 150, Cash);
			Assert.Equal(Cash.ToString(), m.cashIndicatorText.text);
			Assert.Contains("Sound: reward", printed);

			// Pausing shows the pause, cash and social containers and disables the car. Unpausing
			// hides the first two and enables the car again.
			printed += Run(M + "SetPauseMenuVisible True");
			Assert.True(m.pauseMenuContainer.activeSelf && m.cashContainer.activeSelf && m.socialButtonsContainer.activeSelf);
			Assert.False(Running);
			printed += Run(M + "SetPauseMenuVisible False");
			Assert.True(!m.pauseMenuContainer.activeSelf && !m.cashContainer.activeSelf && Running);

			printed += Run(M + "TapOnStartMission");
			Assert.True(!m.briefingContainer.activeSelf && m.controlsContainer.activeSelf && m.speedometrContainer.activeSelf && m.controlsHitsContainer.activeSelf);
			printed += Run(M + "HideControlsHintsContainer");
			Assert.False(m.controlsHitsContainer.activeSelf);
			Assert.Contains("VehicleDamage: shesterka(Clone) repaired", Run(M + "PressRepairButton"));

			cash = Cash;
			// Progress 30 and completion 70 together must add exactly 100, and the cash label must
			// match the saved cash.
			printed += Run(M + "RewardPlayerWithQuestProgress 30", M + "RewardPlayerWithQuestComplete 70");
			Assert.Equal(cash + 100, Cash);
			Assert.Equal(Cash.ToString(), m.cashIndicatorText.text);

			printed += Run(M + "TapOnRemoveAds");
			Assert.True(m.inappShopContainer.activeSelf && !m.removeAdsButton.activeSelf);
			// answerPaid is still false from the base class, so this purchase adds nothing. Cash
			// stays at the value after the quest rewards.
			printed += Run(M + "TapOnRemoveAdsForRealMoney");
			Assert.Equal(cash + 100, Cash);
			// Buying with cash closes the shop and opens the surprise container with the box
			// closed. Opening the box pays whatever the TryLuck event reports and shows exactly
			// one of the five prizes.
			printed += Run(M + "TapOnRemoveAdsForCash");
			Assert.False(m.inappShopContainer.activeSelf);
			Assert.True(m.surprizeContainer.activeSelf && m.prizeBox.activeSelf && !m.prizeBoxButton.activeSelf);
			cash = Cash;
			string prize = Run(M + "TapOnOpenPrizeBox");
			Assert.Equal(cash + Prize(prize), Cash);
			Assert.Single(new[] { m.prize1, m.prize2, m.prize3, m.prize4, m.prize5 }, p => p.activeSelf);
			Assert.False(m.prizeBox.activeSelf);
			printed += prize + Run(M + "TapOnBackInSurprizeContainer");
			Assert.True(!m.surprizeContainer.activeSelf && m.removeAdsButton.activeSelf && m.prizeBoxButton.activeSelf);

			// Seeding 5 twice lets the test draw the same first number the load will draw. A roll
			// under 45 out of 0–99 is expected to mean a non-skippable video.
			UnityEngine.Random.InitState(5);
			bool video = UnityEngine.Random.Range(0, 100) < 45;
			UnityEngine.Random.InitState(5);
			string load = Run(M + "TapOnLoadAnotherScene garageScene");
			Assert.Equal(video, load.Contains("Appodeal: show NonSkippableVideo"));
			Assert.Equal("garageScene", Player.ActiveScene);

			// The unloaded game menus no longer answer a purchase.
			Store.Billing.answerPaid = true;
			// The garage's own purchase is paid, but no reward sound is printed. That shows
			// nothing left from the race scene still handles purchases.
			string bought = Run(G + "TapOnRemoveAdsForRealMoney");
			Assert.Contains("Billing: purchase of cash_2000 asked: paid", bought);
			Assert.DoesNotContain("Sound: reward", bought);
			NoErrors(printed + load + bought);
		}

		/// <summary>
		/// The first ten respawns are free and lift the car one unit each, to y = 1…10. The tenth
		/// also shows the watch-ad image. The eleventh press plays a rewarded video instead of
		/// moving the car and pays nothing. It clears the image, so the twelfth press moves the car
		/// to 11.
		/// </summary>
		[Fact]
		public void RespawnIsFreeTenTimesThenARewardedVideoRefills()
		{
			ToRace("Time");
			var image = Menus.respawnNeedToWatchAdImage;
			string printed = "";
			for (int i = 1; i <= 10; i++)
			{
				printed += Run(M + "PressRespawnButton");
				Assert.Equal(i, Car.transform.position.y);
				Assert.Equal(i == 10, image.activeSelf);
			}
			Assert.DoesNotContain("RewardedVideo", printed);
			int cash = Cash;
			string refill = Run(M + "PressRespawnButton");
			Assert.Contains("Appodeal: show RewardedVideo", refill);
			Assert.Equal(cash, Cash);
			Assert.Equal(10f, Car.transform.position.y);
			Assert.False(image.activeSelf);
			printed += refill + Run(M + "PressRespawnButton");
			Assert.Equal(11f, Car.transform.position.y);
			NoErrors(printed);
		}

		[Fact]
		public void SpeedometerShowsTheCarsSpeedInKmhAndGearEachFrame()
		{
			string printed = ToFreeRide();
			var gui = Find<GUISpeedometrBehavior>();
			// The speed command sets the car's speed in km/h. Both labels are expected to follow
			// on the frame the command runs. The gear comes from simulatedGear, set directly on
			// the audio component.
			printed += Run("speed 90");
			Assert.Equal("90", gui.speedText.text);
			Car.GetComponent<EVP.VehicleAudio>().simulatedGear = 3;
			printed += Run("speed 45");
			Assert.Equal("45", gui.speedText.text);
			Assert.Equal("3", gui.gearText.text);
			NoErrors(printed);
		}

		[Fact]
		public void AdNotifierShowsAfter60sOfCountedPlayShrinksItsBarThenPlaysAVideoEvery120s()
		{
			string printed = ToFreeRide();
			var m = Menus;
			// Only unpaused time counts toward the 60 s. The 50 s before the pause count, the 20 s
			// paused do not, and 9 more make 59. The next 1.5 s crosses 60, which is when the
			// notifier is expected to appear.
			printed += Run("wait 50", M + "SetPauseMenuVisible True", "wait 20", M + "SetPauseMenuVisible False", "wait 9");
			Assert.False(m.adNotifierContainer.activeSelf);
			string shown = Run("wait 1.5");
			Assert.True(m.adNotifierContainer.activeSelf);
			Assert.Contains("Sound: notification", shown);
			float width = m.adNotifierIndicator.rectTransform.sizeDelta.x;
			// The bar shrinks by 80 per second. A width under 240 therefore empties within 3 s,
			// which is when the video plays and the notifier hides.
			Assert.InRange(width, 1f, 239f);
			Run("wait 1");
			Assert.Equal(width - 80f, m.adNotifierIndicator.rectTransform.sizeDelta.x, 2);
			string video = Run("wait 2");
			Assert.False(m.adNotifierContainer.activeSelf);
			Assert.Contains("Analytics: WatchSkippableVideo", video);
			Assert.Contains("Appodeal: show NonSkippableVideo", video);
			// The next notifier is not shown 110 s after the video but is shown by 117 s, about
			// 120 counted seconds after the first one.
			Run("wait 110");
			Assert.False(m.adNotifierContainer.activeSelf);
			Run("wait 7");
			Assert.True(m.adNotifierContainer.activeSelf);
			NoErrors(printed + shown + video);
		}

		[Fact]
		public void PressPayedAdsSwapsTheSkippableVideoForARewardedOnePaying150()
		{
			ToFreeRide();
			Run("wait 61");
			Assert.True(Menus.adNotifierContainer.activeSelf);
			int cash = Cash;
			// Paying while the notifier is up replaces the skippable video. A rewarded one plays,
			// its analytics event is printed and 150 cash is paid.
			string printed = Run(M + "PressPayedAds", "wait 5");
			Assert.False(Menus.adNotifierContainer.activeSelf);
			Assert.Contains("Appodeal: show RewardedVideo", printed);
			Assert.Contains("Analytics: WatchLongUnskippableVideo", printed);
			Assert.DoesNotContain("WatchSkippableVideo", printed);
			Assert.Equal(cash + 150, Cash);
			NoErrors(printed);
		}

		[Fact]
		public void TimeRaceBriefingCamerasCheckpointsInOrderAndFinish()
		{
			// Saved tries 2 and best 12500 must appear in the briefing as "Turns: 2" and
			// "00:12.500".
			PlayerPrefs.SetInt("timeRacingTrys0", 2);
			PlayerPrefs.SetInt("timeRacingBestResult0", 12500);
			string printed = ToRace("Time");
			var r = TimeRace;
			Assert.Contains("Analytics: StartTimeRacing missionNum=0", printed);
			Assert.Equal("Turns: 2", r.briefingTrysText.text);
			Assert.Equal("Best result: 00:12.500", r.briefingBestResultText.text);
			var cams = new[] { r.presCamera1, r.presCamera2, r.presCamera3, r.presCamera4 };
			// During the briefing exactly one presentation camera runs and the main camera is off.
			// Four seconds later a different presentation camera is active.
			var intro = Assert.Single(cams, c => c.gameObject.activeSelf && c.enabled);
			Assert.False(r.mainCamera.gameObject.activeSelf);
			Run("wait 4");
			Assert.NotSame(intro, Assert.Single(cams, c => c.gameObject.activeSelf));

			printed += Run(M + "TapOnStartMission", T + "ShowMainQuest", T + "StartRaceTimer");
			Assert.True(r.mainCamera.gameObject.activeSelf && r.mainCamera.enabled);
			Assert.DoesNotContain(cams, c => c.gameObject.activeSelf);
			// Checkpoints are taken in order. While only checkpoint1 is active, the host refuses
			// to drive to checkpoint2.
			Assert.Contains("error: no checkpoint2 to drive to", Run("drive checkpoint2"));
			printed += Run("drive checkpoint1");
			Assert.False(r.checkpoints[0].activeSelf);
			Assert.True(r.checkpoints[1].activeSelf);
			Assert.Equal("Checkpoints: 1/3", r.mainQuestProgressText.text);
			int cash = Cash;
			printed += Run("wait 12", "drive checkpoint2", "drive checkpoint3");
			Assert.Equal("Time: 00:12.200", r.mainQuestTimeText.text);
			Assert.Equal(12200, PlayerPrefs.GetInt("timeRacingBestResult0"));
			Assert.Equal(3, PlayerPrefs.GetInt("timeRacingTrys0"));
			Assert.True(r.missionCompleteContainer.activeSelf && r.missionCompleteBestResultText.activeSelf);
			Assert.Equal("00:12.200", r.missionCompleteSpentTimeText.text);
			// Finishing in 12.2 s pays 100 for finishing, 478 for time and 250 for no respawn, 828
			// in all. The 478 fits (60 − 12.2) × 10 for this race's 60 s limit. The better time
			// replaces 12500, and tries go from 2 to 3.
			Assert.Equal("+100 +478 +250", $"{r.missionCompleteFinishMissionCashText.text} {r.missionCompleteSpentTimeCashText.text} {r.missionCompleteNoRespawnCashText.text}");
			Assert.Equal(cash + 828, Cash);
			// Mission 0 sets the unlock key numbered 2, the thisMissionNum + 2 rule.
			Assert.Equal(1, PlayerPrefs.GetInt("isTimeRacingMission2Opened"));
			Assert.True(Drive.HandBreak);
			Assert.Contains("Analytics: DoneTimeRacing missionNum=0", printed);
			NoErrors(printed);
		}

		[Fact]
		public void TimeRaceFailOffersOneSecondChanceAndASecondFailIsFinal()
		{
			string printed = ToTimeLimit();
			var r = TimeRace;
			Assert.Equal("Time: 01:00.000", r.mainQuestTimeText.text);
			Assert.False(r.missionFailedContainer.activeSelf);
			int cash = Cash;
			printed += Run("wait 0.05");
			Assert.True(r.missionFailedContainer.activeSelf && r.continueAfterFailButton.activeSelf);
			// The fail is checked at 60.05 s, one 0.05 s frame past the limit. It stops the car,
			// pays nothing and leaves tries at 0 while the second chance is offered.
			Assert.Equal("(01:00.050)", r.missionFailedSpentTimeText.text);
			Assert.False(Running);
			Assert.Equal(cash, Cash);
			Assert.Equal(0, PlayerPrefs.GetInt("timeRacingTrys0"));

			// Accepting plays a rewarded video and resumes the race with no cash change. The extra
			// time ends between 14.5 and 15.5 s later, matching the 15 s offer.
			printed += Run(T + "AcceptSecondChance");
			Assert.Contains("Appodeal: show RewardedVideo", printed);
			Assert.False(r.missionFailedContainer.activeSelf);
			Assert.True(r.mainQuestContainer.activeSelf && r.speedometrContainer.activeSelf && Running);
			Assert.Equal(cash, Cash);
			printed += Run("wait 14.5");
			Assert.False(r.missionFailedContainer.activeSelf);
			printed += Run("wait 1");
			Assert.True(r.missionFailedContainer.activeSelf);
			// The second fail is final: no continue button, checkpoints hidden, handbrake on, 50
			// cash and one try counted.
			Assert.False(r.continueAfterFailButton.activeSelf || r.checkpoints[0].activeSelf);
			Assert.True(Drive.HandBreak);
			Assert.Equal(cash + 50, Cash);
			Assert.Equal(1, PlayerPrefs.GetInt("timeRacingTrys0"));
			Assert.Contains("Analytics: LoseTimeRacing missionNum=0", printed);

			// Once half a second has passed, refusing loads the garage without paying or counting
			// a try again.
			printed += Run("wait 0.5", T + "RefuceSecondChaceAndTapOnAnotherScene garageScene");
			Assert.Equal("garageScene", Player.ActiveScene);
			Assert.Equal(cash + 50, Cash);
			Assert.Equal(1, PlayerPrefs.GetInt("timeRacingTrys0"));
			NoErrors(printed);
		}

		/// <summary>While the second chance is offered: codes 0 (cash) and 2 (prize box) grant only
		/// their own reward (3 is the second chance, 4 the trial's drop); refusing is blocked for half a
		/// second, then pays 50, counts the try and loads the scene.</summary>
		[Fact]
		public void FailedTimeRaceRewardsByTriggerCodeAndRefusingAfterHalfASecondPays50()
		{
			string printed = FailTimeRace();
			var r = TimeRace;
			int cash = Cash;
			// Refusing at once changes neither scene nor cash, because the half-second block after
			// the fail has not run out.
			printed += Run(T + "RefuceSecondChaceAndTapOnAnotherScene garageScene");
			Assert.Equal(("timeRacingGameplay1", cash), (Player.ActiveScene, Cash));
			// While the offer is open, code 0 pays 150 and the prize box pays its TryLuck amount.
			// Neither closes the fail container or ends the race as lost.
			printed += Run(M + "PlayRewardedAd");
			Assert.Equal(cash + 150, Cash);
			string prize = Run(M + "TapOnOpenPrizeBox");
			Assert.Equal(cash + 150 + Prize(prize), Cash);
			Assert.True(r.missionFailedContainer.activeSelf);
			Assert.DoesNotContain("LoseTimeRacing", printed += prize);
			cash = Cash;
			printed += Run("wait 0.5", T + "RefuceSecondChaceAndTapOnAnotherScene garageScene");
			Assert.Equal("garageScene", Player.ActiveScene);
			Assert.Equal(cash + 50, Cash);
			Assert.Equal(1, PlayerPrefs.GetInt("timeRacingTrys0"));
			Assert.Contains("Analytics: LoseTimeRacing missionNum=0", printed);
			NoErrors(printed);
		}

		[Fact]
		public void TrialRaceCountsTriesRespawnsAtTheLegsPointFinishesAndLinksTheCrossPromotion()
		{
			string printed = ToRace("Trial");
			var r = TrialRace;
			// The try is counted when the scene loads, before anything is driven, so the briefing
			// already shows 1.
			Assert.Equal(1, PlayerPrefs.GetInt("trialRacingTrys0"));
			Assert.Equal("Turns: 1", r.briefingTrysText.text);
			Assert.Contains("Analytics: StartTrialRacing missionNum=0", printed);
			printed += Run(M + "TapOnStartMission", R + "ShowMainQuest",
				R + "StartRaceTimer", "drive checkpoint1");
			Assert.Equal("Checkpoints: 1/3", r.mainQuestProgressText.text);
			// Moves the car off course, so only the respawn can explain the asserted place. That
			// place is the point set for the leg after checkpoint1, (0, 0, 100), facing 45°.
			Car.transform.position = new Vector3(50f, 0f, 150f);
			printed += Run(R + "RespawnCar");
			Assert.Equal(new Vector3(0f, 0f, 100f), Car.transform.position);
			Assert.Equal(new Vector3(0f, 45f, 0f), Car.transform.eulerAngles);
			int cash = Cash;
			printed += Run("wait 12", "drive checkpoint2", "drive checkpoint3");
			Assert.True(r.missionCompleteContainer.activeSelf);
			Assert.Equal(12200, PlayerPrefs.GetInt("trialRacingBestResult0"));
			// Because of the respawn, the no-respawn part is 0. As the first result, 12.2 s pays
			// the full 1000 time part, so cash rises by 1100.
			Assert.Equal("+100 +1000 +0", $"{r.missionCompleteFinishMissionCashText.text} {r.missionCompleteSpentTimeCashText.text} {r.missionCompleteNoRespawnCashText.text}");
			Assert.Equal(cash + 1100, Cash);
			Assert.True(Drive.HandBreak);
			Assert.Contains("Analytics: DoneTrialRacing missionNum=0", printed);

			// The drop shows the cross-promotion button in place of the drop button. Tapping that
			// button opens the store link and hides it.
			printed += Run(R + "DropFewSeconds");
			Assert.True(r.crossPromotionButton.activeSelf);
			Assert.False(r.dropFewSecondsButton.activeSelf);
			string link = Run(R + "TapOnCrosspormotionButton");
			Assert.Contains("OpenURL: market://details?id=com.valrelin.RussianNiva", link);
			Assert.False(r.crossPromotionButton.activeSelf);
			NoErrors(printed + link);
		}

		/// <summary>The race takes 12.2 s; the video drops 1 s. Only a drop that makes a new best
		/// pays, and only the difference.</summary>
		[Theory]
		[InlineData(0, 1350, 0, 11200)]
		[InlineData(11500, 350, 1000, 11200)]
		[InlineData(11000, 350, 0, 11000)]
		public void TrialDropSecondsPaysOnlyTheDifference(int savedBest, int finishPay, int dropPay, int best)
		{
			// With savedBest 0, the finish at 12200 is already the new best and pays 1000, so the
			// drop to 11200 pays nothing. At 11500, the finish pays 350, and the drop beats 11500
			// and pays 1000. At 11000, neither beats the saved best, which stays.
			PlayerPrefs.SetInt("trialRacingBestResult0", savedBest);
			ToRace("Trial");
			int cash = Cash;
			string printed = DriveRace("Trial");
			Assert.Equal(cash + finishPay, Cash);
			Assert.Equal("Drop\n1 secs!", TrialRace.dropFewSecondsButtonText.text);
			printed += Run(R + "DropFewSeconds");
			Assert.Equal(cash + finishPay + dropPay, Cash);
			Assert.Equal(best, PlayerPrefs.GetInt("trialRacingBestResult0"));
			Assert.StartsWith("00:11.200", TrialRace.missionCompleteSpentTimeText.text);
			NoErrors(printed);
		}

		[Theory]
		[InlineData(new[] { 80, 70, 60 }, true)]
		[InlineData(new[] { 50, 60, 70 }, false)]
		public void RadarRaceAddsTheSpeedAtEachCheckpointAndWinsAtTheMinimum(int[] speeds, bool win)
		{
			string printed = ToRace("Radar");
			var r = RadarRace;
			Assert.Contains("Analytics: StartRadarRacing missionNum=0", printed);
			int cash = Cash;
			printed += Run(M + "TapOnStartMission", "tap RadarRacingGameplayDirector.ShowMainQuest", $"speed {speeds[0]}", "drive checkpoint1");
			// The plus-speed label carries the Cyrillic unit even in this English run, and it is
			// hidden 3 s later.
			Assert.Equal($"+ {speeds[0]} км/ч", r.mainQuestPlusSpeedText.text);
			Assert.True(r.mainQuestPlusSpeedText.gameObject.activeSelf);
			printed += Run("wait 3");
			Assert.False(r.mainQuestPlusSpeedText.gameObject.activeSelf);
			printed += Run($"speed {speeds[1]}", "drive checkpoint2");
			Assert.StartsWith((speeds[0] + speeds[1]) + " ", r.mainQuestTotalSpeedText.text);
			printed += Run($"speed {speeds[2]}", "drive checkpoint3");
			int sum = speeds.Sum();
			Assert.Equal(1, PlayerPrefs.GetInt("radarRacingTrys0"));
			Assert.True(Drive.HandBreak);
			Assert.Equal(win, r.missionCompleteContainer.activeSelf);
			Assert.Equal(!win, r.missionFailedContainer.activeSelf);
			Assert.Equal(win ? sum : 0, PlayerPrefs.GetInt("radarRacingBestResult0"));
			Assert.Equal(win ? 1 : 0, PlayerPrefs.GetInt("isRadarRacingMission2Opened"));
			// On a win, pay is 100 + (sum − 200) + 250; for 80 + 70 + 60 = 210 that is 360. The
			// second row sums 180, below 200, so it loses, pays 50 and saves no best.
			Assert.Equal(cash + (win ? 100 + sum - 200 + 250 : 50), Cash);
			Assert.Contains(win ? "Analytics: DoneRadarRacing missionNum=0" : "Analytics: LoseRadarRacing missionNum=0", printed);
			NoErrors(printed);
		}

		/// <summary>Lower times win, higher radar sums win, 0 is no result yet; mission n unlocks
		/// n + 1 (key thisMissionNum + 2) up to the fifth; the pay is 100 + the time or speed part +
		/// 250.</summary>
		[Theory]
		[InlineData("Time", 2, 0, 0, 12200, 978, true)]
		[InlineData("Time", 5, 5000, 0, 5000, 1428, false)]
		[InlineData("Trial", 2, 20000, 0, 12200, 1350, true)]
		[InlineData("Trial", 6, 5000, 0, 5000, 350, false)]
		[InlineData("Radar", 2, 0, 100, 300, 400, true)]
		[InlineData("Radar", 3, 500, 100, 500, 350, true)]
		[InlineData("Radar", 5, 0, 150, 450, 400, false)]
		public void FinishKeepsTheBetterResultPaysItsSumAndUnlocksMissionPlusTwo(string kind, int n, int savedBest, int kmh, int best, int pay, bool unlocks)
		{
			// Builds keys such as timeRacingBestResult1 for mission 2. In the radar rows the speed
			// part fits sum − 250 for mission 2 and sum − 400 for mission 5. When the saved best
			// is not beaten, as in the Radar 3 row at 500, that part is 0.
			string key = char.ToLower(kind[0]) + kind.Substring(1) + "Racing";
			PlayerPrefs.SetInt(key + "BestResult" + (n - 1), savedBest);
			ToRace(kind, n);
			int cash = Cash;
			string printed = DriveRace(kind, kmh);
			Assert.Equal(best, PlayerPrefs.GetInt(key + "BestResult" + (n - 1)));
			// The best-result line exists only when the saved best was replaced.
			Assert.Equal(best != savedBest, GameObject.Find("missionCompleteBestResultText") != null);
			Assert.Equal(cash + pay, Cash);
			// Time 5 and Trial 6 do not set the next mission's key, while the lower missions each
			// unlock the one after.
			Assert.Equal(unlocks ? 1 : 0, PlayerPrefs.GetInt($"is{kind}RacingMission{n + 1}Opened"));
			NoErrors(printed);
		}

		/// <summary>The time and trial directors' formatter, read from the briefing's best result.</summary>
		[Theory]
		[InlineData(83456, "01:23.456")]
		[InlineData(60007, "01:00.007")]
		[InlineData(5045, "00:05.045")]
		[InlineData(999, "00:00.999")]
		[InlineData(605100, "10:05.100")]
		public void BestResultShowsMillisecondsAsMinutesSecondsAndThreeDigits(int ms, string shown)
		{
			// Both directors share the same saved value format. 83456 ms splits into 1 min, 23 s
			// and 456 ms. 605100 shows 10:05.100, so minutes are not wrapped at 60.
			PlayerPrefs.SetInt("timeRacingBestResult0", ms);
			PlayerPrefs.SetInt("trialRacingBestResult0", ms);
			ToRace("Time");
			Assert.Equal("Best result: " + shown, TimeRace.briefingBestResultText.text);
			Run(M + "TapOnLoadAnotherScene trialRacingGameplay1");
			Assert.Equal("Best result: " + shown, TrialRace.briefingBestResultText.text);
		}

		[Theory]
		[InlineData("en_US.UTF-8")]
		[InlineData("ru_RU.UTF-8")]
		public void RaceLabelsAreTranslatedForEnglishAndKeptInRussian(string lang)
		{
			bool english = lang.StartsWith("en");
			// Restarts the game under the row's LANG before entering races. In Russian the labels
			// keep their scene text, which equals the field names, while English fills in the
			// mission's number and, for time race 2, its 75 s limit and 15 s extension.
			Restart(lang);
			string printed = ToRace("Time", 2);
			var time = Find<TimeRacingLocalizator>();
			Assert.Equal(english ? "Time race 2" : "titleText", time.titleText.text);
			Assert.Equal(english ? "You cannot spend more than 75 secs." : "description2Text", time.description2Text.text);
			Assert.Equal(english ? "Add more 15 secs!" : "continueAfterFailTitleText", time.continueAfterFailTitleText.text);
			Assert.Equal((english, !english), (time.briefingPlayButtonEng.activeSelf, time.briefingPlayButtonRu.activeSelf));
			printed += Run(M + "TapOnLoadAnotherScene trialRacingGameplay3");
			var trial = Find<TrialRacingLocalizator>();
			Assert.Equal(english ? "Trial race 3" : "completeTitleText", trial.completeTitleText.text);
			Assert.Equal(english ? "For best result: " : "completeCashDescription2Text", trial.completeCashDescription2Text.text);
			Assert.Equal((english, !english), (trial.vkButtonEng.activeSelf, trial.vkButtonRu.activeSelf));
			NoErrors(printed);
		}

		[Fact]
		public void MainMenuCamerasTurnWanderAndTravelBackAndForth()
		{
			// In the main menu, the rotator's yaw grows 10° in 1 s. The journey object reaches x =
			// 2 at 1 s and 5 at 2.5 s, then is back between 3.9 and 4.2 at 4 s. The moving camera
			// stays within about 0.08 of (0, 1.5, −6) but does not stand still.
			var anchor = Find<MainCameraRotator>().transform;
			var camera = Find<MovingCamera>().transform;
			var journey = Find<CameraJourneyScript>().transform;
			float yaw = anchor.eulerAngles.y;
			Run("wait 1");
			Assert.Equal(yaw + 10f, anchor.eulerAngles.y, 2);
			Assert.Equal(2f, journey.position.x, 2);
			Run("wait 1.5");
			Assert.Equal(5f, journey.position.x, 2);
			Run("wait 1.5");
			Assert.InRange(journey.position.x, 3.9f, 4.2f);
			var seen = Enumerable.Range(0, 5).Select(_ => { Run("wait 2"); return camera.position; }).ToList();
			Assert.All(seen, p => Assert.True(Math.Abs(p.x) <= 0.08f && Math.Abs(p.y - 1.5f) <= 0.085f && Math.Abs(p.z + 6f) < 0.05f, p.ToString()));
			Assert.True(seen.Distinct().Count() > 1);
		}

		/// <summary>
		/// Gives the ground-plane bearing in degrees from +z toward +x, the convention of a
		/// transform's y Euler angle. Callers add 360 and take % 360, because Atan2 returns down to
		/// −180 while eulerAngles.y is 0 to 360.
		/// </summary>
		static float Yaw(Transform from, Transform to) => Mathf.Atan2(to.position.x - from.position.x, to.position.z - from.position.z) * Mathf.Rad2Deg;

		[Theory]
		[InlineData("Time")]
		[InlineData("Trial")]
		public void PointerAimsAtTheNextActiveCheckpointAndHidesAfterTheLast(string kind)
		{
			string printed = ToRace(kind);
			var arrow = GameplayDirector.Instance.greenArrow.transform;
			var checkpoints = Player.Objects.Where(g => g.name.StartsWith("checkpoint")).Select(g => g.transform).ToArray();
			var marker = checkpoints[0].GetChild(0);
			float spin = checkpoints[0].eulerAngles.y;
			printed += Run("wait 1");
			// The first checkpoint spins 60° per second, and its child marker is expected to face
			// the next checkpoint.
			Assert.Equal((spin + 60f) % 360f, checkpoints[0].eulerAngles.y, 1);
			Assert.Equal((Yaw(marker, checkpoints[1]) + 360f) % 360f, marker.eulerAngles.y, 2);
			printed += Run(M + "TapOnStartMission", $"tap {kind}RacingGameplayDirector.ShowMainQuest");
			for (int i = 0; i < 3; i++)
			{
				// Before each drive, the green arrow faces the checkpoint about to be taken. After
				// the last one, the arrow hides.
				Assert.Equal((Yaw(arrow, checkpoints[i]) + 360f) % 360f, arrow.eulerAngles.y, 2);
				printed += Run("drive checkpoint" + (i + 1), "wait 0.05");
			}
			Assert.False(arrow.gameObject.activeSelf);
			NoErrors(printed);
		}

		[Fact]
		public void PlayButtonPulsesUpToUntilSizeAndBack()
		{
			var button = Find<GuiButtonPulsing>().transform;
			// Samples 40 frames of 0.05 s, 2 s in all. The scale is expected to peak between 1.2
			// and 1.221, fall back to about 1, rise again, and stay the same on x and y.
			var sizes = Enumerable.Range(0, 40).Select(_ => { Run("wait 0.05"); return button.localScale.x; }).ToList();
			int top = sizes.IndexOf(sizes.Max());
			Assert.InRange(sizes[top], 1.2f, 1.221f);
			Assert.InRange(sizes.Skip(top).Min(), 0.98f, 1.0001f);
			Assert.True(sizes.Last() > sizes.Skip(top).Min());
			Assert.Equal(button.localScale.x, button.localScale.y);
		}
	}
}
