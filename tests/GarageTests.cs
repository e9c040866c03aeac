// The garage opens from the saved progress; cars, looks, stats, missions, free rides, the
// shop, the prize box, menus and cameras work through its buttons. Then the rules they rest on:
// prices and the prize box when cash is short, unlock keys, the prize bands, the video chance and
// Ta4kaTuning's index tables.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each case drives the game only through the base class's Run, Restart, Player and Cash, so a
	/// case's state comes from the prefs file it writes and the taps it makes. Garage rewrites that
	/// file before opening, and Reopen keeps it. Several cases pick a random roll in advance by
	/// seeding the generator with Seed before the tap that rolls.
	/// </summary>
	public class GarageTests : GameTest
	{
		/// <summary>
		/// Maps the colour names used inside {…} in expected text to Color values. Paint indexes
		/// this map directly, so an unknown name throws KeyNotFoundException and the case fails.
		/// Matching also depends on Color.ToString giving the same text the show output holds.
		/// </summary>
		static readonly Dictionary<string, Color> Palette = new Dictionary<string, Color>
		{
			["black"] = new Color(0f, 0f, 0f), ["grey"] = new Color(.117f, .117f, .117f), ["pink"] = new Color(1f, .039f, .86f),
			["cyan"] = new Color(0f, 1f, 1f), ["green"] = new Color(0f, 1f, 0f), ["red"] = new Color(1f, 0f, 0f),
			["blue"] = new Color(0f, 0f, 1f), ["yellow"] = new Color(1f, .92f, .016f), ["orange"] = new Color(1f, .47f, 0f),
		};

		/// <summary>The text with each {colour} written as the host's show command writes it.</summary>
		static string Paint(string text) => Regex.Replace(text, @"\{(\w+)\}", m => Palette[m.Groups[1].Value].ToString());

		/// <summary>
		/// First throws when no object has the name, so a wrong name fails loudly instead of giving
		/// null. With two objects of one name, the first in Player.Objects wins.
		/// </summary>
		static GameObject Obj(string name) => Player.Objects.First(g => g.name == name);

		/// <summary>
		/// Reads activeSelf rather than activeInHierarchy, so an object whose own flag is set
		/// counts as on even while a parent is hidden.
		/// </summary>
		static bool On(string name) => Obj(name).activeSelf;

		/// <summary>
		/// Throws NullReferenceException if the object has no Text component.
		/// </summary>
		static string TextOf(string name) => Obj(name).GetComponent<Text>().text;

		/// <summary>
		/// The stat bars are 2 units wide per stat point; the stat cases rely on this, for example
		/// level 50 giving width 100.
		/// </summary>
		static float Width(string name) => ((RectTransform)Obj(name).transform).sizeDelta.x;

		/// <summary>The numbers of the shown objects of a numbered family (locks, checks).</summary>
		static int[] Shown(string family) =>
			Player.Objects.Where(g => g.activeSelf && Regex.IsMatch(g.name, "^" + family + @"\d$")).Select(g => g.name.Last() - '0').ToArray();

		/// <summary>A seed that makes the next Random.Range(0, max) give roll.</summary>
		static int Seed(int max, int roll) => Enumerable.Range(0, int.MaxValue).First(s => new System.Random(s).Next(0, max) == roll);

		/// <summary>Taps NewGarageDirector's buttons (or Script.Method ones); nothing may print an error.</summary>
		string Tap(params string[] taps)
		{
			// Every tap becomes one "tap" command. The first word decides whether a prefix is
			// added: "TapOnCarWheel 4" becomes "tap NewGarageDirector.TapOnCarWheel 4", while
			// "MainmenuDirector.pressPlay" is sent as it is. All taps go in one Run, so the
			// returned output covers the whole sequence.
			string output = Run(taps.Select(t => "tap " + (t.Split(' ')[0].Contains('.') ? t : "NewGarageDirector." + t)).ToArray());
			// Checked once over the combined output, so an error printed by any tap fails the
			// case. Even purchases that should be refused must refuse without printing an error.
			NoErrors(output);
			return output;
		}

		/// <summary>Starts the app afresh with this cash and the saved prefs ("key=value"), and opens the garage.</summary>
		string Garage(int cash, params string[] prefs)
		{
			// WriteAllLines replaces the whole file, so nothing saved by an earlier case survives.
			// The cash line is always paired with gotFirstHandCash=1. The first-opening case,
			// which writes no prefs, is the one that expects the 200 grant.
			File.WriteAllLines(PlayerPrefs.FilePath, prefs.Concat(new[] { "playerCash=" + cash, "gotFirstHandCash=1" }));
			return Reopen();
		}

		/// <summary>Starts the app again with what it saved, and opens the garage.</summary>
		string Reopen()
		{
			// The restart makes the game read the file again. Opening goes through Tap, so errors
			// are checked, and the returned output is what the banner assertions search.
			Restart();
			return Tap("MainmenuDirector.pressPlay");
		}

		[Fact]
		public void FirstOpeningGives200CashAndShowsTheStartingStateHintsAndBanner()
		{
			// No Garage call here, so this runs on the state the base class starts with, not on a
			// written prefs file.
			string output = Tap("MainmenuDirector.pressPlay");
			Assert.Equal(200, Cash);
			Assert.Equal("200", TextOf("cashIndicatorText"));
			Assert.Equal("5990", TextOf("unlockPrioraPriceText"));
			// Shown lists numbers in Player.Objects order and Assert.Equal compares arrays in
			// order, so the expected arrays also assume the objects are stored in ascending order.
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Shown("bodyColorLock"));
			Assert.Equal(new[] { 1, 2, 3, 4 }, Shown("wheelsLock"));
			Assert.True(On("freeRideMissionLock") && On("freeRidePromzonaLock") && On("freeRideSkateparkLock"));
			// Index 0 is the pick each look starts on, so only check 0 is shown.
			foreach (string checks in new[] { "glassColorCheck", "bodyColorCheck", "frontHeadlampsColorCheck", "backDampCheck", "wheelsCheck" })
				Assert.Equal(new[] { 0 }, Shown(checks));
			// At 2 units per point, width 20 means the first car starts at speed 10.
			Assert.Equal(20f, Width("carStatSpeedIndicatorRect"));
			Assert.True(On("hintsContainer") && On("hintImage1") && !On("hintImage2") && !On("hintsContainer2"));
			Assert.True(On("removeAdsButton") && On("clickOnBannerHint"));
			// The search starts from the hide line, so the banner must be shown again after it is
			// hidden. If there is no hide line, IndexOf gives -1 and Substring throws.
			Assert.Contains("Appodeal: show Banner_Bottom", output.Substring(output.IndexOf("Appodeal: hide banner")));
		}

		[Fact]
		public void ReopenedGarageShowsSavedCashLocksChecksStatsTunedCarAndHintsWithoutBannerWhenAdsRemoved()
		{
			// Speed 50 and traction 100 should give bar widths 100 and 200. Traction at 100 should
			// also hide its plus button.
			string output = Garage(4321, "shesterkaSpeed=50", "shesterkaTraction=100", "isWheel3Opened=1", "pickedWheel=2", "pickedWheelsColor=6",
				"isBodyYellowColorOpened=1", "pickedBodyColor=7", "is25FrontDampOpened=1", "pickedFrontDamp=3", "pickedBackDamp=1",
				"isTimeRacingMission2Opened=1", "isFreeRideMissionOpened=1", "isFreeRidePromzonaMissionOpened=1",
				"GarageHintsDone=1", "GarageHints2Progress=1", "noAds=1");
			Assert.Equal(4321, Cash);
			Assert.Equal("4321", TextOf("cashIndicatorText"));
			// Wheel keys count one past the lock number: isWheel3Opened clears wheelsLock2, which
			// matches pickedWheel=2 and the TapOnCarWheel indexes.
			Assert.Equal(new[] { 1, 3, 4 }, Shown("wheelsLock"));
			Assert.Equal(new[] { 2 }, Shown("wheelsCheck"));
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8 }, Shown("bodyColorLock"));
			Assert.Equal(new[] { 7 }, Shown("bodyColorCheck"));
			// Same offset for dampers: is25FrontDampOpened clears frontDampLock3, the lock that
			// pickedFrontDamp=3 uses.
			Assert.Equal(new[] { 1, 2, 4 }, Shown("frontDampLock"));
			Assert.Equal(new[] { 3 }, Shown("frontDampCheck"));
			Assert.Equal(new[] { 1 }, Shown("backDampCheck"));
			// isTimeRacingMission2Opened clears lock 1, leaving locks 2 to 4.
			Assert.Equal(new[] { 2, 3, 4 }, Shown("timeRacingMissionLock"));
			Assert.True(!On("freeRideMissionLock") && !On("freeRidePromzonaLock") && On("freeRideSkateparkLock"));
			Assert.Equal(100f, Width("carStatSpeedIndicatorRect"));
			Assert.Equal(200f, Width("carStatTractionIndicatorRect"));
			Assert.True(On("carUpgradeSpeedPlusButton") && !On("carUpgradeTractionPlusButton"));
			string car = Run("show");
			// pickedWheel=2 selects Rims[2], shown as Rim3. pickedWheelsColor=6 gives blue for
			// both colour and emission. The count of 4 is one match per wheel.
			Assert.Equal(4, Regex.Matches(car, Regex.Escape(Paint("Rim3 [LP_Rims08 (Instance) _Color={blue} _Emission={blue}; tyre (Instance)]"))).Count);
			// pickedBodyColor=7 gives yellow.
			Assert.Contains(Paint("minibus [minibus1 (Instance) _CarColor={yellow}; chrome (Instance)]"), car);
			// pickedBackDamp=1 gives rear travel 0.135. The trailing newline stops a longer number
			// from matching.
			Assert.Contains("WheelRR suspension 0.135\n", car);
			// GarageHintsDone with GarageHints2Progress=1 puts the second hint set at image 8.
			Assert.True(!On("hintsContainer") && On("hintsContainer2") && On("hintImage8") && !On("hintImage7") && !On("hintImage9"));
			Assert.True(!On("removeAdsButton") && !On("clickOnBannerHint"));
			// With noAds saved, the opening shows no banner at all, not just one that is hidden
			// later.
			Assert.DoesNotContain("show Banner", output);
		}

		[Fact]
		public void PickingCarsSwitchesCarAndSpawnIndexAndTheLockedPrioraIsBought()
		{
			// 6000 cash covers the 5990 price of the second car and leaves 10. prioraSpeed=30
			// should show as width 60.
			Garage(6000, "prioraSpeed=30");
			Tap("TapOnPickNextCar");
			Assert.True(On("priora") && !On("shesterka"));
			// The pick is stored on the singleton that outlives scene loads: 1 for the second car,
			// 0 for the first.
			Assert.Equal(1, DontDestroySingleton.Instance.spawnCarIndex);
			Assert.Equal(60f, Width("carStatSpeedIndicatorRect"));
			// A locked car hides play and upgrade, so the unlock panel is the only way on.
			Assert.True(On("unlockPrioraContainer") && !On("playButton") && !On("upgradeCarButton") && !On("hintsContainer"));
			Assert.True(On("pickPrevCarButton") && !On("pickNextCarButton"));
			Tap("TapOnBuyPriora");
			Assert.Equal(10, Cash);
			Assert.Equal("10", TextOf("cashIndicatorText"));
			Assert.True(!On("unlockPrioraContainer") && On("playButton") && On("upgradeCarButton") && On("hintsContainer"));
			Tap("TapOnPickPrevCar");
			Assert.True(On("shesterka") && !On("priora") && On("pickNextCarButton") && !On("pickPrevCarButton"));
			Assert.Equal(0, DontDestroySingleton.Instance.spawnCarIndex);
			// Back on the first car, its own speed of 10 is shown again as width 20.
			Assert.Equal(20f, Width("carStatSpeedIndicatorRect"));
		}

		// An opened look, with its part's camera, is picked at a tap (TapOnCar<Part> i), saved as
		// picked<Part>, checked and put on the car.
		[Theory]
		[InlineData("isGlassPinkColorOpened", "TapOnCarGlassColor 2", "glassColorCamera", "glass [glass (Instance) _Color={pink} _Emission={pink}]")]
		[InlineData("isWheelsBlackColorOpened", "TapOnCarWheelsColor 1", "wheelsAndFrontDampCamera", "Rim1 [LP_Rims05 (Instance) _Color={black} _Emission={grey}; tyre (Instance)]")]
		[InlineData("isBodyBlueColorOpened", "TapOnCarBodyColor 3", "bodyColorCamera", "minibus [minibus1 (Instance) _CarColor={cyan}; chrome (Instance)]")]
		[InlineData("isBackHeadlampsGreenColorOpened", "TapOnCarBackHeadlampsColor 4", "backHeadlampsCamera", "headlights_back [headlights (Instance) _Color={green}]")]
		[InlineData("isFrontHeadlampsOrangeColorOpened", "TapOnCarFrontHeadlampsColor 8", "frontHeadlampsCamera", "headlights_rear [headlights (Instance) _Color={orange}]")]
		[InlineData("is50FrontDampOpened", "TapOnCarFrontDamp 2", "wheelsAndFrontDampCamera", "WheelFL suspension 0.09\n    WheelFR suspension 0.09\n    WheelRL suspension 0.18\n")]
		[InlineData("is0BackDampOpened", "TapOnCarBackDamp 4", "backDampCamera", "WheelFR suspension 0.18\n    WheelRL suspension 0.01\n    WheelRR suspension 0.01\n")]
		[InlineData("isWheel5Opened", "TapOnCarWheel 4", "wheelsAndFrontDampCamera", "Left_Front\n      Rim5 [LP_Rims03 (Instance); tyre (Instance)]\n    Left_Rear\n      Rim5")]
		public void TappingAnOpenedLookPicksItAndRetunesTheCar(string opened, string tap, string camera, string car)
		{
			Garage(0, opened + "=1");
			Tap(tap);
			// Taken from the last character, so only one-digit indexes work here.
			int index = tap.Last() - '0';
			// Cuts "TapOnCar" (8 characters) and the trailing space and digit (2). For example,
			// "TapOnCarWheelsColor 1" has length 21, so Substring(8, 11) gives "WheelsColor".
			string part = tap.Substring(8, tap.Length - 10);
			// Lower-cases the first letter, so "WheelsColor" becomes "wheelsColorCheck". The rim
			// part "Wheel" maps to "wheelsCheck" instead, because the rim family is named wheels.
			string checks = (part == "Wheel" ? "wheels" : char.ToLower(part[0]) + part.Substring(1)) + "Check";
			string picked = "picked" + part;
			Assert.Equal(index, PlayerPrefs.GetInt(picked));
			Assert.Equal(new[] { index }, Shown(checks));
			// Paint expands the {colour} names; the multi-line cases carry the indentation that
			// the show output uses.
			Assert.Contains(Paint(car), Run("show"));
			// Requires the object to be on and its Camera component enabled, with the main camera
			// off.
			Assert.True(On(camera) && Obj(camera).GetComponent<Camera>().enabled && !On("mainCamera"));
			Assert.False(On("carStatsUpgradeConfirmContainer"));
		}

		[Fact]
		public void LockedLookAsksToConfirmAtItsPriceBacksOutOrBuysIt()
		{
			Garage(5000);
			Tap("TapOnCarBodyColor 5");
			// While a purchase is being confirmed, the remove-ads button is hidden.
			Assert.True(On("carStatsUpgradeConfirmContainer") && !On("removeAdsButton"));
			Assert.Equal("1200", TextOf("carStatsUpgradePriceText"));
			Tap("TapOnUnconfirmCarStatsUpgrade");
			Assert.True(!On("carStatsUpgradeConfirmContainer") && On("removeAdsButton"));
			Assert.Equal(5000, Cash);
			// Backing out keeps both the cash and the check on index 0.
			Assert.Equal(new[] { 0 }, Shown("bodyColorCheck"));
			Tap("TapOnCarBodyColor 5");
			string output = Tap("TapOnConfirmCarStatsUpgrade");
			// 5000 - 1200 = 3800.
			Assert.Equal(3800, Cash);
			Assert.Equal("3800", TextOf("cashIndicatorText"));
			Assert.DoesNotContain(5, Shown("bodyColorLock"));
			Assert.Equal(new[] { 5 }, Shown("bodyColorCheck"));
			Assert.Contains("Analytics: BuyBodyColor colorNum=5", output);
			// Body index 5 is red, as in the index table at the end.
			Assert.Contains(Paint("minibus1 (Instance) _CarColor={red}"), Run("show"));
			Assert.True(!On("carStatsUpgradeConfirmContainer") && On("removeAdsButton") && !On("surprizeContainer"));
		}

		// Each stat's + asks its price, a purchase adds 10 and widens the bar, + hides at 100,
		// the stat hints move on and then give way to the mission hints.
		[Fact]
		public void BuyingStatsRaisesThemWidensBarsHidesPlusAt100AndMovesHintsOn()
		{
			// Traction starts at 90, the last priced level. The other three stats start at 10.
			Garage(100000, "shesterkaTraction=90");
			Tap("TapOnOpenUpgradeCarButton", "TapOnUpgradeCarStats");
			Assert.True(On("setStatsContainer") && On("hintImage3"));
			// Each of the other three stats costs 50 at level 10. The order matters: hint images
			// advance 3, 4, 5, 6 as each stat is bought in turn.
			var steps = new[] { ("Speed", "50", "hintImage4"), ("Accel", "50", "hintImage5"), ("Break", "50", "hintImage6") };
			foreach (var (stat, price, nextHint) in steps)
			{
				Tap("TapOnCar" + stat + "Plus");
				Assert.Equal(price, TextOf("carStatsUpgradePriceText"));
				Tap("TapOnConfirmCarStatsUpgrade");
				// 10 + 10 = 20, shown as width 40.
				Assert.Equal(20, PlayerPrefs.GetInt("shesterka" + stat));
				Assert.Equal(40f, Width("carStat" + stat + "IndicatorRect"));
				Assert.Equal(1, PlayerPrefs.GetInt("Hint" + stat + "Done"));
				Assert.True(On(nextHint));
			}
			Tap("TapOnCarTractionPlus");
			Assert.Equal("12000", TextOf("carStatsUpgradePriceText"));
			Tap("TapOnConfirmCarStatsUpgrade");
			// 100000 - 3 × 50 - 12000 = 87850.
			Assert.Equal(100000 - 150 - 12000, Cash);
			Assert.Equal(200f, Width("carStatTractionIndicatorRect"));
			Assert.False(On("carUpgradeTractionPlusButton"));
			// After the fourth stat purchase, the first hint set is saved as done and the second
			// set starts at image 7.
			Assert.Equal(1, PlayerPrefs.GetInt("GarageHintsDone"));
			Assert.True(!On("hintsContainer") && On("hintsContainer2") && On("hintImage7"));
			// At 100 the tap opens no confirm panel, even though the button is only hidden.
			Tap("TapOnCarTractionPlus");
			Assert.False(On("carStatsUpgradeConfirmContainer"));
		}

		// The mission menus, the locked mission's price, and the mission hints saved as they go.
		[Fact]
		public void MissionMenusOpenAndCloseALockedMissionAsksItsPriceAndMissionHintsAdvance()
		{
			// With GarageHintsDone saved, the second hint set is already showing at image 7 when
			// the garage opens.
			Garage(0, "GarageHintsDone=1");
			Assert.True(On("hintsContainer2") && On("hintImage7"));
			Tap("TapOnStartButton");
			Assert.True(On("missionTypePickContainer") && On("hintImage8") && !On("hintImage7"));
			Assert.Equal(1, PlayerPrefs.GetInt("GarageHints2Progress"));
			Tap("TapOnBackInMissionTypePickContainer");
			Assert.True(!On("missionTypePickContainer") && On("hintImage7") && !On("hintsContainer"));
			// Radar mission 2 is locked and cash is 0, so the tap opens its confirm panel at 2400.
			Tap("TapOnStartButton", "TapOnPickRadarRacingMissions", "TapOnRadarRacingMission 2");
			Assert.True(On("radarRacingMissionPickContainer") && !On("missionTypePickContainer") && On("radarRacingMissionUnlockConfirmContainer"));
			Assert.Equal("2400", TextOf("radarRacingMissionUnlockPriceText"));
			Tap("TapOnUnconfirmUnlockRadarRacingMission", "TapOnBackInPickRadarRacingMissions", "TapOnPickTrialRacingMissions");
			Assert.True(On("trialRacingMissionPickContainer") && On("trialRacingMissionPickMissionsContainer") && !On("radarRacingMissionPickContainer"));
			Tap("TapOnBackInPickTrialRacingMissions", "TapOnPickTimeRacingMissions");
			// Opening the time menu moves the saved hint progress to 2.
			Assert.True(On("timeRacingMissionPickContainer") && On("hintImage9"));
			Assert.Equal(2, PlayerPrefs.GetInt("GarageHints2Progress"));
			// Mission 0 is open from the start. Its scene number is the index plus one.
			Tap("TapOnTimeRacingMission 0");
			Assert.Equal(1, PlayerPrefs.GetInt("GarageHints2Done"));
			Assert.Equal("timeRacingGameplay1", Player.ActiveScene);
		}

		// An open mission loads its scene; with ads on a roll under 45 of 100 plays a video first.
		[Theory]
		[InlineData("", "TapOnTimeRacingMission 0", "timeRacingGameplay1", 44)]
		[InlineData("isTimeRacingMission5Opened", "TapOnTimeRacingMission 4", "timeRacingGameplay5", 45)]
		[InlineData("isRadarRacingMission3Opened", "TapOnRadarRacingMission 2", "radarRacingGameplay3", 44)]
		[InlineData("", "TapOnRadarRacingMission 0", "radarRacingGameplay1", 45)]
		[InlineData("noAds", "TapOnTrialRacingMission 0", "trialRacingGameplay1", 0)]
		[InlineData("isTrialRacingMission6Opened", "TapOnTrialRacingMission 5", "trialRacingGameplay6", 44)]
		[InlineData("", "TapOnTrialRacingMission 0", "trialRacingGameplay1", 45)]
		[InlineData("", "TapOnFreeRideMission 0", "freeRideGameplay", 44)]
		[InlineData("", "TapOnFreeRideMission 0", "freeRideGameplay", 45)]
		[InlineData("isFreeRidePromzonaMissionOpened", "TapOnFreeRideMission 1", "freeRideStuntmapGameplay", 45)]
		[InlineData("isFreeRideSkateparkMissionOpened", "TapOnFreeRideMission 2", "freeRideSkateparkGameplay", 44)]
		public void OpenMissionLoadsItsSceneWithAVideoOnRollsUnder45WhenAdsAreOn(string opened, string tap, string scene, int roll)
		{
			// "noAds" in the opened slot saves noAds=1 instead of unlocking anything.
			bool ads = opened != "noAds";
			// An empty opened value writes no extra pref, which keeps a bare "=1" line out of the
			// file.
			if (opened == "")
				Garage(0);
			else
				Garage(0, opened + "=1");
			// Seed finds a System.Random seed whose first Next(0, 100) equals roll, assuming the
			// game's Random.Range draws the same way. Rolls 44 and 45 sit on either side of the
			// video edge.
			Random.InitState(Seed(100, roll));
			string output = Tap(tap);
			Assert.Equal(scene, Player.ActiveScene);
			// A video needs both ads on and a roll below 45.
			Assert.Equal(ads && roll < 45, output.Contains("Appodeal: show NonSkippableVideo"));
			// The banner is hidden whenever ads are on, whatever the roll.
			Assert.Equal(ads, output.Contains("Appodeal: hide banner"));
			// Exactly one StartFreeRide event is expected for free-ride scenes and none for the
			// others.
			Assert.Equal(scene.StartsWith("freeRide") ? 1 : 0, Regex.Matches(output, "Analytics: StartFreeRide").Count);
		}

		[Fact]
		public void LockedFreeRideIsUnlockedBySharingAndTheSkateparkIsBoughtThenLoaded()
		{
			// 2000 cash covers the 1990 skatepark price and leaves 10.
			Garage(2000);
			Tap("TapOnStartButton");
			// While locked, the free-ride menu is unlocked by sharing. The game stays on the
			// mission type menu instead of opening the free-ride menu.
			Assert.Contains("Share", Tap("TapOnPickFreeRideMission"));
			Assert.True(!On("freeRideMissionLock") && On("missionTypePickContainer") && !On("freeRideMissionPickContainer"));
			Assert.Equal(1, PlayerPrefs.GetInt("isFreeRideMissionOpened"));
			Assert.DoesNotContain("Share", Tap("TapOnPickFreeRideMission"));
			Assert.True(On("freeRideMissionPickContainer") && !On("missionTypePickContainer"));
			// The skatepark is still locked, so the tap asks for its price and starts nothing.
			Assert.DoesNotContain("StartFreeRide", Tap("TapOnFreeRideMission 2"));
			Assert.True(On("freeRideMissionUnlockConfirmContainer") && !On("freeRideMissionPickMissionsContainer"));
			Assert.Equal("1990", TextOf("freeRideMissionUnlockPriceText"));
			Tap("TapOnConfirmUnlockFreeRideMission");
			Assert.Equal(10, Cash);
			Assert.True(!On("freeRideSkateparkLock") && On("freeRidePromzonaLock") && On("freeRideMissionPickMissionsContainer"));
			Tap("TapOnBackInPickFreeRideMissions");
			Assert.True(On("missionTypePickContainer") && !On("freeRideMissionPickContainer"));
			// Once bought, index 2 loads straight away.
			Tap("TapOnPickFreeRideMission", "TapOnFreeRideMission 2");
			Assert.Equal("freeRideSkateparkGameplay", Player.ActiveScene);
		}

		// Unpaid real money changes nothing; game cash removes the ads (or opens the prize box when short).
		[Theory]
		[InlineData(979999)]
		[InlineData(980000)]
		public void ShopRemovesAdsForGameCashOnlyWhenPaidInFull(int cash)
		{
			// 980000 is the game-cash price for removing ads; 979999 is one short.
			Garage(cash);
			Tap("TapOnRemoveAds");
			Assert.True(On("inappShopContainer") && !On("removeAdsButton"));
			// The host answers the real-money purchase as unpaid, so cash and noAds must stay as
			// they were.
			Assert.Contains("Billing: purchase of cash_2000 asked: unpaid", Tap("TapOnRemoveAdsForRealMoney"));
			Assert.Equal(cash, Cash);
			Assert.Equal(0, PlayerPrefs.GetInt("noAds"));
			Tap("TapOnBackInInappShop");
			Assert.True(!On("inappShopContainer") && On("removeAdsButton"));
			Tap("TapOnRemoveAds");
			string output = Tap("TapOnRemoveAdsForCash");
			bool paid = cash >= 980000;
			// When paid, all 980000 is spent, leaving 0.
			Assert.Equal(paid ? 0 : cash, Cash);
			Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("noAds"));
			Assert.Equal(paid, output.Contains("Analytics: RemoveAdsForVirtualCash"));
			// != paid acts as an exclusive or. When paid, the banner hint and the prize box are
			// off. When short, both are on.
			Assert.True(!On("inappShopContainer") && On("clickOnBannerHint") != paid && On("surprizeContainer") != paid);
			// The button stays hidden either way: paid removes ads, and short shows the prize box,
			// which hides it too.
			Assert.False(On("removeAdsButton"));
		}

		[Fact]
		public void PrizeBoxPlaysARewardedVideoThatOpensOnePrizeAndPaysIt()
		{
			Garage(100);
			Tap("TapOnPrizeBox");
			Assert.True(On("surprizeContainer") && On("prizeBox") && !On("prizeBoxButton") && !On("removeAdsButton"));
			// Roll 500 falls in the 400 to 699 band: prize 2 worth 100, so 100 + 100 = 200.
			Random.InitState(Seed(1000, 500));
			string output = Tap("TapOnOpenPrizeBox");
			Assert.Contains("Appodeal: show RewardedVideo", output);
			Assert.Contains("Analytics: TryLuck howMuchCashGot=100", output);
			Assert.Equal(200, Cash);
			Assert.Equal("200", TextOf("cashIndicatorText"));
			// The prizes are objects prize1 to prize5, and only the won one shows.
			Assert.Equal(new[] { 2 }, Shown("prize"));
			Assert.False(On("prizeBox"));
			Tap("TapOnBackInSurprizeContainer");
			Assert.True(!On("surprizeContainer") && On("prizeBoxButton") && On("removeAdsButton"));
		}

		// The prize box's rule: the roll of 0..999 picks the prize by its band edges.
		[Theory]
		[InlineData(399, 1, 50)]
		[InlineData(400, 2, 100)]
		[InlineData(699, 2, 100)]
		[InlineData(700, 3, 250)]
		[InlineData(919, 3, 250)]
		[InlineData(920, 4, 1000)]
		[InlineData(989, 4, 1000)]
		[InlineData(990, 5, 15000)]
		public void PrizeRollPaysByItsBand(int roll, int prize, int cash)
		{
			// Starting at 0 cash makes the final cash equal the prize. The opening tap works
			// without first tapping the box button.
			Garage(0);
			Random.InitState(Seed(1000, roll));
			Assert.Contains("Analytics: TryLuck howMuchCashGot=" + cash, Tap("TapOnOpenPrizeBox"));
			Assert.Equal(cash, Cash);
			Assert.Equal(new[] { prize }, Shown("prize"));
		}

		[Fact]
		public void UpgradeMenusOpenAndCloseAndFreeCameraToggles()
		{
			Garage(0);
			Tap("TapOnOpenUpgradeCarButton");
			// Opening the upgrade menu moves the hint from image 1 to 2.
			Assert.True(On("upgradeCarMenu1Container") && !On("upgradeCarButton") && On("hintImage2") && !On("hintImage1"));
			foreach (string part in new[] { "Wheels", "Color", "Damp" })
			{
				Tap("TapOnUpgradeCarVisuals", "TapOnUpgradeCarVisuals" + part);
				Assert.True(On("setVisuals" + part + "Container") && !On("upgradeCarMenu2Container"));
				Tap("TapOnBackInUpgradeCarVisuals" + part);
				Assert.True(!On("setVisuals" + part + "Container") && On("upgradeCarMenu2Container"));
				// Damp 0 is open from the start, so it only switches to its camera. Backing out of
				// menu 2 must then bring the main camera back.
				Tap("TapOnCarFrontDamp 0", "TapOnBackInUpgradeCarMenu2");
				Assert.True(On("upgradeCarMenu1Container") && !On("upgradeCarMenu2Container") && On("mainCamera") && !On("wheelsAndFrontDampCamera"));
			}
			Tap("TapOnUpgradeCarStats", "TapOnBackInUpgradeCarStats", "TapOnBackInUpgradeCarMenu1");
			Assert.True(!On("setStatsContainer") && !On("upgradeCarMenu1Container") && On("upgradeCarButton") && On("hintImage1"));
			// The same tap toggles free camera on and off. While it is on, play, upgrade, hints
			// and cash are hidden.
			Tap("TapOnFreeCamera");
			Assert.True(On("freeCamera") && !On("mainCamera") && !On("playButton") && !On("upgradeCarContainer") && !On("hintsContainer") && !On("cashContainer"));
			Tap("TapOnFreeCamera");
			Assert.True(!On("freeCamera") && On("mainCamera") && On("playButton") && On("upgradeCarContainer") && On("hintsContainer") && On("cashContainer"));
		}

		// Prices, the prize box when cash is one short, and the unlock key that keeps the item open
		// when the app starts again (tapping it then needs no confirming). menu names the price text and panel;
		// buy is the tap that buys (null: the looks' confirm).
		[Theory]
		[InlineData("TapOnPickNextCar", "unlockPriora", "TapOnBuyPriora", 5990, "unlockPrioraContainer")]
		[InlineData("TapOnCarGlassColor 8", "carStatsUpgrade", null, 300, "glassColorLock8")]
		[InlineData("TapOnCarWheelsColor 1", "carStatsUpgrade", null, 450, "wheelsColorLock1")]
		[InlineData("TapOnCarBodyColor 2", "carStatsUpgrade", null, 1200, "bodyColorLock2")]
		[InlineData("TapOnCarBackHeadlampsColor 6", "carStatsUpgrade", null, 250, "backHeadlampsColorLock6")]
		[InlineData("TapOnCarFrontHeadlampsColor 3", "carStatsUpgrade", null, 300, "frontHeadlampsColorLock3")]
		[InlineData("TapOnCarFrontDamp 4", "carStatsUpgrade", null, 1800, "frontDampLock4")]
		[InlineData("TapOnCarBackDamp 1", "carStatsUpgrade", null, 1800, "backDampLock1")]
		[InlineData("TapOnCarWheel 2", "carStatsUpgrade", null, 1500, "wheelsLock2")]
		[InlineData("TapOnTimeRacingMission 4", "timeRacingMissionUnlock", "TapOnConfirmUnlockTimeRacingMission", 10000, "timeRacingMissionLock4")]
		[InlineData("TapOnRadarRacingMission 1", "radarRacingMissionUnlock", "TapOnConfirmUnlockRadarRacingMission", 1000, "radarRacingMissionLock1")]
		[InlineData("TapOnTrialRacingMission 2", "trialRacingMissionUnlock", "TapOnConfirmUnlockTrialRacingMission", 2400, "trialRacingMissionLock2")]
		[InlineData("TapOnTrialRacingMission 5", "trialRacingMissionUnlock", "TapOnConfirmUnlockTrialRacingMission", 15000, "trialRacingMissionLock5")]
		[InlineData("TapOnFreeRideMission 1", "freeRideMissionUnlock", "TapOnConfirmUnlockFreeRideMission", 2990, "freeRidePromzonaLock")]
		[InlineData("TapOnFreeRideMission 2", "freeRideMissionUnlock", "TapOnConfirmUnlockFreeRideMission", 1990, "freeRideSkateparkLock")]
		public void PurchaseNeedsItsFullPriceElseOpensThePrizeBoxAndStaysOpenAfterRestart(string open, string menu, string buy, int price, string lockName)
		{
			// A null buy stands for the looks' shared confirm tap.
			buy ??= "TapOnConfirmCarStatsUpgrade";
			// Only the car's panel lacks the ConfirmContainer suffix.
			string panel = menu == "unlockPriora" ? "unlockPrioraContainer" : menu + "ConfirmContainer";
			// One below the price. For example, the second car gets 5989.
			Garage(price - 1);
			Tap(open);
			Assert.True(On(panel));
			Assert.Equal(price.ToString(), TextOf(menu + "PriceText"));
			// With too little cash, nothing is bought and the prize box opens instead.
			Tap(buy);
			Assert.Equal(price - 1, Cash);
			Assert.True(On(lockName) && On("surprizeContainer") && On("prizeBox"));
			// Garage rewrites the prefs, so the refused attempt leaves nothing behind. Exact cash
			// then spends down to 0.
			Garage(price);
			Tap(open, buy);
			Assert.Equal(0, Cash);
			Assert.Equal("0", TextOf("cashIndicatorText"));
			Assert.True(!On(lockName) && !On(panel) && !On("surprizeContainer"));
			// Reopen keeps the saved file, so only the unlock key written by the purchase can skip
			// the panel.
			Reopen();
			Tap(open);
			// Passes whether the panel object is hidden or absent, unlike On, which throws on an
			// unknown name.
			Assert.DoesNotContain(Player.Objects, g => g.name == panel && g.activeSelf);
		}

		// The stat upgrade price table (the same for both cars and all four stats), at its exact price and one short.
		[Theory]
		[InlineData("shesterka", "Speed", 10, 50)]
		[InlineData("shesterka", "Accel", 20, 250)]
		[InlineData("shesterka", "Break", 30, 800)]
		[InlineData("shesterka", "Traction", 40, 1600)]
		[InlineData("shesterka", "Speed", 50, 3000)]
		[InlineData("shesterka", "Accel", 60, 5000)]
		[InlineData("shesterka", "Break", 70, 7000)]
		[InlineData("shesterka", "Traction", 80, 9500)]
		[InlineData("shesterka", "Speed", 90, 12000)]
		[InlineData("priora", "Traction", 10, 50)]
		public void StatUpgradeCostsItsLevelsPrice(string car, string stat, int level, int price)
		{
			// Each level is tried one short and then at exactly its price, each time from freshly
			// written prefs.
			foreach (int cash in new[] { price - 1, price })
			{
				// isPrioraOpened=1 lets the second car show its stats instead of its unlock panel.
				Garage(cash, car + stat + "=" + level, "isPrioraOpened=1");
				if (car == "priora")
					Tap("TapOnPickNextCar");
				Tap("TapOnCar" + stat + "Plus");
				Assert.Equal(price.ToString(), TextOf("carStatsUpgradePriceText"));
				Tap("TapOnConfirmCarStatsUpgrade");
				bool bought = cash == price;
				Assert.Equal(bought ? 0 : cash, Cash);
				// A purchase adds 10, for example 40 becoming 50.
				Assert.Equal(bought ? level + 10 : level, PlayerPrefs.GetInt(car + stat));
				// 2 units per point: level 40 gives width 80, and 100 after buying.
				Assert.Equal(bought ? 2f * (level + 10) : 2f * level, Width("carStat" + stat + "IndicatorRect"));
				Assert.Equal(!bought, On("surprizeContainer"));
				// The plus button hides only after a purchase at 90 reaches 100.
				Assert.Equal(!bought || level < 90, On("carUpgrade" + stat + "PlusButton"));
			}
		}

		/// <summary>
		/// Indexed by the rim pick 0 to 4; shown as Rim1 to Rim5.
		/// </summary>
		static readonly string[] Rims = { "LP_Rims05", "LP_Rims04", "LP_Rims08", "LP_Rims01", "LP_Rims03" };
		/// <summary>
		/// Travel by damper index, from 0.18 at index 0 down to 0.01 at index 4.
		/// </summary>
		static readonly float[] Travels = { 0.18f, 0.135f, 0.09f, 0.045f, 0.01f };

		// Ta4kaTuning's index tables, from the saved picks: colour index -> first colour (body, rim) and
		// second (rim emission); rim index (here index mod 5) -> the visible rim, coloured through its own
		// material; damper index -> suspension travel (front index mod 5, rear the reverse).
		[Theory]
		[InlineData(0, null, null)]
		[InlineData(1, "black", "grey")]
		[InlineData(2, "pink", "pink")]
		[InlineData(3, "cyan", "cyan")]
		[InlineData(4, "green", "green")]
		[InlineData(5, "red", "red")]
		[InlineData(6, "blue", "blue")]
		[InlineData(7, "yellow", "yellow")]
		[InlineData(8, "orange", "orange")]
		public void SavedPickIndexesTuneTheCarByTheTables(int index, string first, string second)
		{
			// For example, index 8 gives part 3: Rim4 with LP_Rims01, front travel 0.045 and rear
			// pick 1 at 0.135.
			int part = index % 5;
			Garage(0, "pickedBodyColor=" + index, "pickedWheelsColor=" + index, "pickedWheel=" + part, "pickedFrontDamp=" + part, "pickedBackDamp=" + (4 - part));
			string car = Run("show");
			// Index 0 sets no colour property, so the body keeps its material uncoloured.
			Assert.Contains(Paint("minibus [minibus1 (Instance)" + (first == null ? "" : " _CarColor={" + first + "}") + "; chrome"), car);
			string rim = "Rim" + (part + 1) + " [" + Rims[part] + " (Instance)" + (first == null ? "" : " _Color={" + first + "} _Emission={" + second + "}") + "; tyre";
			Assert.Equal(4, Regex.Matches(car, Regex.Escape(Paint(rim))).Count);
			// Only four Rim lines appear overall, so no wheel shows a second rim.
			Assert.Equal(4, Regex.Matches(car, @"\n +Rim\d").Count);
			foreach (string w in new[] { "FL", "FR", "RL", "RR" })
				Assert.Contains("Wheel" + w + " suspension " + Travels[w[0] == 'F' ? part : 4 - part].ToString(CultureInfo.InvariantCulture) + "\n", car);
		}
	}
}
