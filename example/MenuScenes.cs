// The main menu and the garage as placeholder objects wired into the game's scripts, in the order
// Unity would wake them. No art: every button, label, lock and camera is an empty object named
// after the field that holds it, nested in the container that shows or hides it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The main menu and garage builders create every object in a fixed order and then rearrange
	/// the placeholders by field name through Nest and Of. Those lookups read the static scripts
	/// array, so each builder must assign it before its first Nest or Of call. Otherwise the
	/// lookups would search the previous scene's scripts.
	/// </summary>
	public static class MenuScenes
	{
		/// <summary>
		/// Program.Start passes this key to Player.LoadFirstScene, so the main menu is the scene
		/// built at startup.
		/// </summary>
		public const string MainMenu = "mainMenu";
		public const string Garage = "garageScene";

		/// <summary>The scripts whose fields Nest and Off name, in the scene being built.</summary>
		static Component[] scripts;

		/// <summary>
		/// Program.Start calls this before loading any scene. GameplayScenes.Register adds the race
		/// and free-ride keys to the same Player.Scenes table.
		/// </summary>
		public static void Register()
		{
			Player.Scenes[MainMenu] = BuildMainMenu;
			Player.Scenes[Garage] = BuildGarage;
		}

		/// <summary>The first scene. The objects that last through loads come first (they keep
		/// themselves); the ads object wakes before the menu, whose Start shows the banner.</summary>
		static void BuildMainMenu()
		{
			Wire.Add<Localization>("Localization");
			Wire.Add<NewPersistentPlayerData>("NewPersistentPlayerData");
			Wire.Add<AdToAppDemoGUI>("AdToAppDemoGUI");
			Wire.Add<IAPDirector>("IAPDirector");
			// The main menu is built again each time it is loaded. As DontDestroySingleton's Awake
			// shows, a later copy of that script removes itself, so the copy from the first load
			// and its spawnCarIndex remain.
			Wire.Add<DontDestroySingleton>("DontDestroySingleton");
			Wire.Add<TutelaStuff>("TutelaStuff");
			Wire.Add<PersistentPlayerData>("PersistentPlayerData");
			// GameplayScenes.Gameplay also calls SceneScripts, so the main menu, the garage and
			// every gameplay scene each get their own audio, analytics, sharing and links objects.
			SceneScripts();
			var camera = Wire.Add<Camera>("Main Camera");
			camera.transform.position = new Vector3(0f, 1.5f, -6f);
			camera.gameObject.AddComponent<MovingCamera>();
			var journey = Wire.Add<CameraJourneyScript>("journeyCamera");
			journey.transform.position = new Vector3(0f, 3f, -10f);
			journey.endpoint = new Vector3(6f, 3f, -10f);
			journey.journeySpeed = 2f;
			var menu = Wire.Add<MainmenuDirector>("MainmenuDirector");
			var play = Wire.Add<GuiButtonPulsing>("playButton", menu.transform);
			play.untilSize = 1.2f;
			// This is assigned before Fill, and Fill skips public fields that already hold an
			// object, so no second placeholder is made for it.
			menu.playButtonHintImage = Wire.Child("playButtonHintImage", play.transform);
			// Fill returns the script it filled, which lets the rotator be added to the
			// carRotateAnchor placeholder that Fill just created.
			Wire.Fill(menu).carRotateAnchor.AddComponent<MainCameraRotator>().ratationSpeed = 10f;
			// The car placeholder sits under the anchor, so it turns with the anchor's rotator.
			menu.carObject.transform.SetParent(menu.carRotateAnchor.transform);
			menu.loadingContainer.SetActive(false);
			var words = Wire.Fill(Wire.Add<MainMenuLocalizator>("MainMenuLocalizator", menu.transform));
			// Of searches these scripts in this order and takes the first non-null field value.
			// For example, "loadingContainer" resolves to the menu's field, while "upText"
			// resolves to the localizator's.
			scripts = new Component[] { menu, words };
			// These fixed texts are what Program.Show prints for the labels, with the line break
			// written as \n.
			words.upText.text = "Оцените нас!\nПомогите нам стать лучше";
			words.laterButtonText.text = "Нет, позже...";
			words.loadingText.text = "Загрузка...";
			// Of uses First, so a field name that no script holds, or that holds null, throws
			// InvalidOperationException and stops the build.
			Nest("rateUsContainer", "upText", "laterButtonText");
			Nest("loadingContainer", "loadingText");
			// Moving the two images under the play button's object means that hiding the button
			// also hides them.
			words.playButtonImageRu.transform.SetParent(play.transform);
			words.playButtonImageEng.transform.SetParent(play.transform);
		}

		/// <summary>The garage: the tuner, the first car and the Priora (hidden until picked), the
		/// director with its menus closed and the labels that GarageLocalizator translates.</summary>
		static void BuildGarage()
		{
			SceneScripts();
			Wire.Add<Ta4kaTuning>("Ta4kaTuning");
			var first = Cars.Build("shesterka", false);
			var priora = Cars.Build("priora", true);
			// The Priora is built now and kept inactive, so the director can switch between two
			// existing cars.
			priora.SetActive(false);
			var g = Wire.Add<NewGarageDirector>("NewGarageDirector");
			g.theCarShesterka = first.transform;
			g.theCarPriora = priora.transform;
			// Both car transforms are assigned before Fill, so Fill leaves them and only creates
			// placeholders for the director's other fields.
			Wire.Fill(g);
			var words = Wire.Fill(Wire.Add<GarageLocalizator>("GarageLocalizator"));
			foreach (var field in typeof(GarageLocalizator).GetFields().Where(f => f.FieldType == typeof(Text)))
				((Text)field.GetValue(words)).text = field.Name;
			scripts = new Component[] { g, words };

			var colors = g.setVisualsColorContainer.transform;
			// Fill creates no arrays, so every lock and check array is built here. The locks are
			// numbered from 1 and the checks from 0: glassColorLock1..8 beside
			// glassColorCheck0..8, so each lock shares its number with one check and check 0 has
			// none.
			g.glassColorLocks = Wire.Many("glassColorLock", 8, colors, 1);
			g.wheelsColorLocks = Wire.Many("wheelsColorLock", 8, colors, 1);
			g.bodyColorLocks = Wire.Many("bodyColorLock", 8, colors, 1);
			g.backHeadlampsColorLocks = Wire.Many("backHeadlampsColorLock", 8, colors, 1);
			g.frontHeadlampsColorLocks = Wire.Many("frontHeadlampsColorLock", 8, colors, 1);
			g.glassColorChecks = Wire.Many("glassColorCheck", 9, colors);
			g.wheelsColorChecks = Wire.Many("wheelsColorCheck", 9, colors);
			g.bodyColorChecks = Wire.Many("bodyColorCheck", 9, colors);
			g.backHeadlampsColorChecks = Wire.Many("backHeadlampsColorCheck", 9, colors);
			g.frontHeadlampsColorChecks = Wire.Many("frontHeadlampsColorCheck", 9, colors);
			var damps = g.setVisualsDampContainer.transform;
			g.frontDampLocks = Wire.Many("frontDampLock", 4, damps, 1);
			g.backDampLocks = Wire.Many("backDampLock", 4, damps, 1);
			g.frontDampChecks = Wire.Many("frontDampCheck", 5, damps);
			g.backDampChecks = Wire.Many("backDampCheck", 5, damps);
			g.wheelsLocks = Wire.Many("wheelsLock", 4, g.setVisualsWheelsContainer.transform, 1);
			// There are five wheel checks, wheelsCheck0..4, the same count as the Rim1..Rim5 rims
			// that Cars.Build gives each wheel.
			g.wheelsChecks = Wire.Many("wheelsCheck", 5, g.setVisualsWheelsContainer.transform);
			// Four locks are made for the five time races and the five radar races, and five locks
			// for the six trial races that GameplayScenes registers. Like the checks, they are
			// numbered from 1.
			g.timeRacingMissionLocks = Wire.Many("timeRacingMissionLock", 4, g.timeRacingMissionPickMissionsContainer.transform, 1);
			g.radarRacingMissionLocks = Wire.Many("radarRacingMissionLock", 4, g.radarRacingMissionPickMissionsContainer.transform, 1);
			g.trialRacingMissionLocks = Wire.Many("trialRacingMissionLock", 5, g.trialRacingMissionPickMissionsContainer.transform, 1);

			// SetParent moves a whole subtree and appends it as the last child. The order of these
			// calls therefore does not change which container holds what, but the order of names
			// in each call sets the sibling order that Show prints.
			Nest("cashContainer", "cashIndicatorText");
			Nest("clickOnBannerHint", "bannerHintText");
			Nest("playButton", "playButtonRu", "playButtonEng");
			Nest("removeAdsButton", "removeAdsButtonRu", "removeAdsButtonEng");
			Nest("loadingContainer", "loadingText");
			Nest("hintsContainer", "hintImage1", "hintImage2", "hintImage3", "hintImage4", "hintImage5", "hintImage6");
			Nest("hintsContainer2", "hintImage7", "hintImage8", "hintImage9");
			Nest("carPickersContainer", "pickNextCarButton", "pickNextCarButtonDisabled", "pickPrevCarButton", "pickPrevCarButtonDisabled");
			Nest("unlockPrioraContainer", "unlockPrioraPriceText");
			Nest("inappShopContainer", "cashShopTitleText", "inappShopBackButtonRu", "inappShopBackButtonEng");
			Nest("surprizeContainer", "prizeBox", "prize1", "prize2", "prize3", "prize4", "prize5", "prize6", "surprizeContainerTitle1Text",
				"surprizeContainerTitle2Text", "availablePrizesTitleText", "surprizeRemoveAdsText", "surprizeBackButtonRu", "surprizeBackButtonEng");
			// The prize box has already been moved into surprizeContainer, and its button images
			// now follow it there.
			Nest("prizeBox", "openSurprizeBoxButtonRu", "openSurprizeBoxButtonEng");
			Nest("carStatsUpgradeConfirmContainer", "carStatsUpgradePriceText", "confirmUnlockUpgradeText", "confirmYesUnlockUpgradeText", "confirmNoUnlockUpgradeText");
			Nest("upgradeCarContainer", "upgradeCarButton", "upgradeCarMenu1Container", "upgradeCarMenu2Container",
				"setVisualsWheelsContainer", "setVisualsColorContainer", "setVisualsDampContainer", "setStatsContainer");
			Nest("upgradeCarButton", "updateCarButtonRu", "updateCarButtonEng");
			Nest("upgradeCarMenu1Container", "categoriesTitleText", "upgradeVisualsButtonText", "upgradeStatsButtonText", "backButton1Text");
			Nest("upgradeCarMenu2Container", "visualCategoriesTitleText", "setWheelsButtonText", "setColorButtonText", "setDampButtonText", "backButton2Text");
			Nest("setVisualsWheelsContainer", "wheelTitleText");
			Nest("setVisualsColorContainer", "colorWheelsTitleText", "colorBodyTitleText", "backButton3Text");
			Nest("setVisualsDampContainer", "dampTitleText", "backDampTitleText", "backButton4Text");
			Nest("setStatsContainer", "speedTitleText", "accelTitleText", "brakeTitleText", "tractionTitleText", "backButton5Text",
				"carStatSpeedIndicatorRect", "carStatAccelIndicatorRect", "carStatBreakIndicatorRect", "carStatTractionIndicatorRect",
				"carUpgradeSpeedPlusButton", "carUpgradeAccelPlusButton", "carUpgradeBreakPlusButton", "carUpgradeTractionPlusButton");
			Nest("missionTypePickContainer", "missionPickTitleText", "timeRacingTitleText", "trialRacingTitleText", "freeRideTitleText",
				"shareText1", "shareText2", "freeRideMissionLock", "missionTypeBackButtonRu", "missionTypeBackButtonEng");
			// Each race's mission list and unlock confirmation go under its pick container. The
			// locks made above go along with the mission lists.
			foreach (string race in new[] { "timeRacing", "radarRacing", "trialRacing", "freeRide" })
				Nest(race + "MissionPickContainer", race + "MissionPickMissionsContainer", race + "MissionUnlockConfirmContainer");
			Nest("timeRacingMissionPickContainer", "timeRacingMissionPickTitleText", "timeRacingBackButtonRu", "timeRacingBackButtonEng");
			Nest("trialRacingMissionPickContainer", "trialRacingMissionPickTitleText", "trialRacingBackButtonRu", "trialRacingBackButtonEng");
			Nest("freeRideMissionPickContainer", "freeRideMissionPickTitleText", "freeRideBackButtonRu", "freeRideBackButtonEng");
			Nest("freeRideMissionPickMissionsContainer", "freeRideCityTitleText", "freeRideIndustrialTitleText", "freeRideSkateparkTitleText",
				"freeRidePromzonaLock", "freeRideSkateparkLock");
			Nest("timeRacingMissionUnlockConfirmContainer", "timeRacingMissionUnlockPriceText", "confirmUnlockTimeRaceText", "confirmYesUnlockTimeRaceText", "confirmNoUnlockTimeRaceText");
			Nest("radarRacingMissionUnlockConfirmContainer", "radarRacingMissionUnlockPriceText");
			Nest("trialRacingMissionUnlockConfirmContainer", "trialRacingMissionUnlockPriceText", "confirmUnlockTrialRaceText", "confirmYesUnlockTrialRaceText", "confirmNoUnlockTrialRaceText");
			Nest("freeRideMissionUnlockConfirmContainer", "freeRideMissionUnlockPriceText", "confirmUnlockFreeRideText", "confirmYesUnlockFreeRideText", "confirmNoUnlockFreeRideText");
			// Containers hidden here also hide everything nested in them. Of accepts any field, so
			// single buttons and hints are hidden the same way. Both pickNextCarButtonDisabled and
			// pickPrevCarButton start hidden.
			foreach (string closed in new[] { "inappShopContainer", "surprizeContainer", "missionTypePickContainer", "timeRacingMissionPickContainer",
				"radarRacingMissionPickContainer", "trialRacingMissionPickContainer", "freeRideMissionPickContainer", "carStatsUpgradeConfirmContainer",
				"loadingContainer", "upgradeCarMenu1Container", "upgradeCarMenu2Container", "setVisualsWheelsContainer", "setVisualsColorContainer",
				"setVisualsDampContainer", "setStatsContainer", "unlockPrioraContainer", "pickNextCarButtonDisabled", "pickPrevCarButton",
				"hintImage8", "hintImage9" })
				Of(closed).gameObject.SetActive(false);
		}

		/// <summary>The scripts that each scene has its own copy of: sounds, analytics, sharing and
		/// the social links with their reward badges.</summary>
		internal static void SceneScripts()
		{
			var audio = Wire.Add<AudioSourceObject>("AudioSourceObject");
			// These clips are empty and only named. Show does not print them.
			audio.purchaseSound = new AudioClip { name = "purchase" };
			audio.buttonForwardClickSound = new AudioClip { name = "clickForward" };
			audio.buttonBackClickSound = new AudioClip { name = "clickBack" };
			audio.rewardSound = new AudioClip { name = "reward" };
			audio.notificationSound = new AudioClip { name = "notification" };
			Wire.Add<AnalyticsDirector>("AnalyticsDirector");
			Wire.Add<NativeFunctons>("NativeFunctons").shareTexture = new Texture2D { name = "shareImage" };
			// Fill gives LinksDirector's unassigned public fields their placeholders under its own
			// object.
			Wire.Fill(Wire.Add<LinksDirector>("LinksDirector"));
		}

		/// <summary>The transform of the placeholder held by the named field of the scene's scripts.</summary>
		static Transform Of(string field)
		{
			// Type.GetField returns null when a script has no public field of that name, and the
			// ?. then gives null, so such scripts are passed over.
			object value = scripts.Select(s => s.GetType().GetField(field)?.GetValue(s)).First(v => v != null);
			// A Transform field also takes the second branch, because a Transform's transform is
			// itself. A field of any type other than GameObject or Component fails the cast.
			return value is GameObject g ? g.transform : ((Component)value).transform;
		}

		/// <summary>Moves the placeholders of the children fields under the parent field's one.</summary>
		static void Nest(string parent, params string[] children)
		{
			foreach (string child in children)
				Of(child).SetParent(Of(parent));
		}
	}
}
