/*
 * Keeps the game's save state in one Unity component: cash, four stat levels for each of two cars,
 * opened and picked options for cosmetic and suspension parts, opened missions and an ad-removal
 * flag. Most state is held twice, in a private field that the getters read and in a PlayerPrefs
 * key with the same name that survives restarts. Awake publishes the component through Instance,
 * loads every key through initPersistentData and attaches the IAP reward handler. Each Buy method
 * checks cash, deducts the price, sets flags and picks, writes the keys and calls PlayerPrefs.Save
 * before it returns true, so the fields and storage stay in step. Parts that exist for each car
 * keep two sets of fields, chosen by an isPriora argument.
 */
using UnityEngine;

/// <summary>
/// Being a MonoBehaviour lets the component sit on a scene object, receive Awake and Start, and
/// survive scene loads through DontDestroyOnLoad. Other code reaches it through the static Instance
/// rather than through a scene reference.
/// </summary>
public class NewPersistentPlayerData : MonoBehaviour
{
	public const int ADS_PROCK_CHANSE_PERCENTAGE = 45;
	/// <summary>
	/// Credited once, on the first run, by initPersistentData, so a fresh save opens with a balance
	/// of 200.
	/// </summary>
	public const int FIRST_HAND_CASH = 200;
	
	/// <summary>
	/// Flat prices for each part purchase. Each Buy method subtracts its matching constant once,
	/// whatever the index, so colors 1 through 8 of one part cost the same, and the price is the
	/// same for both cars.
	/// </summary>
	public const int GLASS_COLOR_PRICE = 300;
	public const int WHEELS_COLOR_PRICE = 450;
	public const int BODY_COLOR_PRICE = 1200;
	public const int BACK_HEADLAMPS_COLOR_PRICE = 250;
	public const int FRONT_HEADLAMPS_COLOR_PRICE = 300;
	public const int FRONT_DAMP_PRICE = 1800;
	public const int BACK_DAMP_PRICE = 1800;
	public const int WHEEL_PRICE = 1500;
	
	/// <summary>
	/// Charged by BuyNoAdsForCash in in-game cash. The same flag can also be set by a real-money
	/// purchase or by RemoveAdsForFree, which charge nothing here.
	/// </summary>
	public const int NO_ADS_PRICE = 980000;
	
	/// <summary>
	/// PRIORA_PRICE is returned by GetPrioraPrice and charged by BuyPriora. The nine upgrade tiers
	/// are shared by both cars and all four stats: tier n is charged when a stat stands at 10n and
	/// raises it to 10n+10. Taking one stat from 10 to 100 costs
	/// 50+250+800+1600+3000+5000+7000+9500+12000 = 39200.
	/// </summary>
	public const int PRIORA_PRICE = 5990;
	public const int PRIORA_UPGRADE_PRICE_1 = 50;
	public const int PRIORA_UPGRADE_PRICE_2 = 250;
	public const int PRIORA_UPGRADE_PRICE_3 = 800;
	public const int PRIORA_UPGRADE_PRICE_4 = 1600;
	public const int PRIORA_UPGRADE_PRICE_5 = 3000;
	public const int PRIORA_UPGRADE_PRICE_6 = 5000;
	public const int PRIORA_UPGRADE_PRICE_7 = 7000;
	public const int PRIORA_UPGRADE_PRICE_8 = 9500;
	public const int PRIORA_UPGRADE_PRICE_9 = 12000;
	
	/// <summary>
	/// Unlock prices for missions 2 and up in each series. The price getters and Buy methods
	/// address mission N by the zero-based index N-1, so index 1 costs 1000 here. Mission 1 of each
	/// series has no price because it starts opened.
	/// </summary>
	public const int TIME_RACING_MISSION_2_OPEN_PRICE = 1000;
	public const int TIME_RACING_MISSION_3_OPEN_PRICE = 2400;
	public const int TIME_RACING_MISSION_4_OPEN_PRICE = 5000;
	public const int TIME_RACING_MISSION_5_OPEN_PRICE = 10000;
	
	/// <summary>
	/// Same scale as the time series; GetRadarRacingMissionOpenPrice and BuyRadarRacingMission read
	/// these by index 1-4.
	/// </summary>
	public const int RADAR_RACING_MISSION_2_OPEN_PRICE = 1000;
	public const int RADAR_RACING_MISSION_3_OPEN_PRICE = 2400;
	public const int RADAR_RACING_MISSION_4_OPEN_PRICE = 5000;
	public const int RADAR_RACING_MISSION_5_OPEN_PRICE = 10000;
	
	/// <summary>
	/// The trial series has one more mission, so index 5 is valid for it and costs 15000.
	/// </summary>
	public const int TRIAL_RACING_MISSION_2_OPEN_PRICE = 1000;
	public const int TRIAL_RACING_MISSION_3_OPEN_PRICE = 2400;
	public const int TRIAL_RACING_MISSION_4_OPEN_PRICE = 5000;
	public const int TRIAL_RACING_MISSION_5_OPEN_PRICE = 10000;
	public const int TRIAL_RACING_MISSION_6_OPEN_PRICE = 15000;
	
	/// <summary>
	/// Charged by BuyFreeRidePromzonaMission and BuyFreeRideSkateparkMission. The plain free ride
	/// mission has no price and is opened by OpenFreeRideMission.
	/// </summary>
	public const int FREE_RIDE_PROMZONA_OPEN_PRICE = 2990;
	public const int FREE_RIDE_SKATEPARK_OPEN_PRICE = 1990;
	
	/// <summary>
	/// Stat levels for car index 0. Valid levels run from 10 to 100 in steps of 10. A stored 0
	/// means the key was never written, and initPersistentData replaces it with 10 when it loads.
	/// </summary>
	private int shesterkaSpeed = 10;
	private int shesterkaAccel = 10;
	private int shesterkaBreak = 10;
	private int shesterkaTraction = 10;
	
	private bool isPrioraOpened = false;
	/// <summary>
	/// Stat levels for car index 1. They are seeded and upgradable on the same grid whether or not
	/// the car has been bought.
	/// </summary>
	private int prioraSpeed = 10;
	private int prioraAccel = 10;
	private int prioraBreak = 10;
	private int prioraTraction = 10;
	
	/// <summary>
	/// Front damper options for each car. Index 0 maps to the 100 flag, 1 to 75, 2 to 50, 3 to 25
	/// and 4 to 0. The index 0 option starts true, is not loaded from or written to PlayerPrefs,
	/// and so stays opened. The other options open through BuyFrontDamp.
	/// </summary>
	private bool is100FrontDampOpened = true;
	private bool is75FrontDampOpened = false;
	private bool is50FrontDampOpened = false;
	private bool is25FrontDampOpened = false;
	private bool is0FrontDampOpened = false;
	private bool is100FrontDampPrioraOpened = true;
	private bool is75FrontDampPrioraOpened = false;
	private bool is50FrontDampPrioraOpened = false;
	private bool is25FrontDampPrioraOpened = false;
	private bool is0FrontDampPrioraOpened = false;
	/// <summary>
	/// Picked damper index for each car. It defaults to 0, the option opened from the start,
	/// because a missing PlayerPrefs key reads as 0.
	/// </summary>
	private int pickedFrontDamp = 0;
	private int pickedFrontDampPriora = 0;
	
	/// <summary>
	/// Rear dampers use the same index-to-flag mapping and the same rules as the front set above.
	/// </summary>
	private bool is100BackDampOpened = true;
	private bool is75BackDampOpened = false;
	private bool is50BackDampOpened = false;
	private bool is25BackDampOpened = false;
	private bool is0BackDampOpened = false;
	private bool is100BackDampPrioraOpened = true;
	private bool is75BackDampPrioraOpened = false;
	private bool is50BackDampPrioraOpened = false;
	private bool is25BackDampPrioraOpened = false;
	private bool is0BackDampPrioraOpened = false;
	private int pickedBackDamp = 0;
	private int pickedBackDampPriora = 0;
	
	/// <summary>
	/// Every colored part uses one slot order: 0 white, 1 black, 2 pink, 3 blue, 4 green, 5 red, 6
	/// dark blue, 7 yellow, 8 orange. White starts opened and has no key. Glass has a single set
	/// that does not depend on the car.
	/// </summary>
	private bool isGlassWhiteColorOpened = true;
	private bool isGlassBlackColorOpened = false;
	private bool isGlassPinkColorOpened = false;
	private bool isGlassBlueColorOpened = false;
	private bool isGlassGreenColorOpened = false;
	private bool isGlassRedColorOpened = false;
	private bool isGlassDarkBlueColorOpened = false;
	private bool isGlassYellowColorOpened = false;
	private bool isGlassOrangeColorOpened = false;
	private int pickedGlassColor = 0;
	
	/// <summary>
	/// Wheel colors keep one set per car. This first set is used when isPriora is false.
	/// </summary>
	private bool isWheelsWhiteColorOpened = true;
	private bool isWheelsBlackColorOpened = false;
	private bool isWheelsPinkColorOpened = false;
	private bool isWheelsBlueColorOpened = false;
	private bool isWheelsGreenColorOpened = false;
	private bool isWheelsRedColorOpened = false;
	private bool isWheelsDarkBlueColorOpened = false;
	private bool isWheelsYellowColorOpened = false;
	private bool isWheelsOrangeColorOpened = false;
	/// <summary>
	/// The second wheel-color set, used when isPriora is true. Its white slot also starts opened
	/// without a key.
	/// </summary>
	private bool isWheelsWhiteColorPrioraOpened = true;
	private bool isWheelsBlackColorPrioraOpened = false;
	private bool isWheelsPinkColorPrioraOpened = false;
	private bool isWheelsBlueColorPrioraOpened = false;
	private bool isWheelsGreenColorPrioraOpened = false;
	private bool isWheelsRedColorPrioraOpened = false;
	private bool isWheelsDarkBlueColorPrioraOpened = false;
	private bool isWheelsYellowColorPrioraOpened = false;
	private bool isWheelsOrangeColorPrioraOpened = false;
	private int pickedWheelsColor = 0;
	private int pickedWheelsColorPriora = 0;
	
	/// <summary>
	/// Body colors also keep a set per car. At 1200 they are the most expensive color purchase.
	/// </summary>
	private bool isBodyWhiteColorOpened = true;
	private bool isBodyBlackColorOpened = false;
	private bool isBodyPinkColorOpened = false;
	private bool isBodyBlueColorOpened = false;
	private bool isBodyGreenColorOpened = false;
	private bool isBodyRedColorOpened = false;
	private bool isBodyDarkBlueColorOpened = false;
	private bool isBodyYellowColorOpened = false;
	private bool isBodyOrangeColorOpened = false;
	private bool isBodyWhiteColorPrioraOpened = true;
	private bool isBodyBlackColorPrioraOpened = false;
	private bool isBodyPinkColorPrioraOpened = false;
	private bool isBodyBlueColorPrioraOpened = false;
	private bool isBodyGreenColorPrioraOpened = false;
	private bool isBodyRedColorPrioraOpened = false;
	private bool isBodyDarkBlueColorPrioraOpened = false;
	private bool isBodyYellowColorPrioraOpened = false;
	private bool isBodyOrangeColorPrioraOpened = false;
	private int pickedBodyColor = 0;
	private int pickedBodyColorPriora = 0;
	
	/// <summary>
	/// Back and front headlamp colors have a single set each, like glass, so their methods take no
	/// isPriora argument.
	/// </summary>
	private bool isBackHeadlampsWhiteColorOpened = true;
	private bool isBackHeadlampsBlackColorOpened = false;
	private bool isBackHeadlampsPinkColorOpened = false;
	private bool isBackHeadlampsBlueColorOpened = false;
	private bool isBackHeadlampsGreenColorOpened = false;
	private bool isBackHeadlampsRedColorOpened = false;
	private bool isBackHeadlampsDarkBlueColorOpened = false;
	private bool isBackHeadlampsYellowColorOpened = false;
	private bool isBackHeadlampsOrangeColorOpened = false;
	private int pickedBackHeadlampsColor = 0;
	
	private bool isFrontHeadlampsWhiteColorOpened = true;
	private bool isFrontHeadlampsBlackColorOpened = false;
	private bool isFrontHeadlampsPinkColorOpened = false;
	private bool isFrontHeadlampsBlueColorOpened = false;
	private bool isFrontHeadlampsGreenColorOpened = false;
	private bool isFrontHeadlampsRedColorOpened = false;
	private bool isFrontHeadlampsDarkBlueColorOpened = false;
	private bool isFrontHeadlampsYellowColorOpened = false;
	private bool isFrontHeadlampsOrangeColorOpened = false;
	private int pickedFrontHeadlampsColor = 0;
	
	/// <summary>
	/// Wheel models are numbered from 1 in the field names but addressed by a 0-based index: index
	/// 0 is isWheel1 and index 4 is isWheel5. Wheel 1 starts opened without a key.
	/// </summary>
	private bool isWheel1Opened = true;
	private bool isWheel2Opened = false;
	private bool isWheel3Opened = false;
	private bool isWheel4Opened = false;
	private bool isWheel5Opened = false;
	private bool isWheel1PrioraOpened = true;
	private bool isWheel2PrioraOpened = false;
	private bool isWheel3PrioraOpened = false;
	private bool isWheel4PrioraOpened = false;
	private bool isWheel5PrioraOpened = false;
	private int pickedWheel = 0;
	private int pickedWheelPriora = 0;
	
	/// <summary>
	/// Mission 1 of each series starts opened through its initializer. Later missions are loaded
	/// from keys and opened by the matching Buy method.
	/// </summary>
	private bool isTimeRacingMission1Opened = true;
	private bool isTimeRacingMission2Opened = false;
	private bool isTimeRacingMission3Opened = false;
	private bool isTimeRacingMission4Opened = false;
	private bool isTimeRacingMission5Opened = false;
	
	private bool isRadarRacingMission1Opened = true;
	private bool isRadarRacingMission2Opened = false;
	private bool isRadarRacingMission3Opened = false;
	private bool isRadarRacingMission4Opened = false;
	private bool isRadarRacingMission5Opened = false;
	
	private bool isTrialRacingMission1Opened = true;
	private bool isTrialRacingMission2Opened = false;
	private bool isTrialRacingMission3Opened = false;
	private bool isTrialRacingMission4Opened = false;
	private bool isTrialRacingMission5Opened = false;
	private bool isTrialRacingMission6Opened = false;
	
	/// <summary>
	/// Promzona and skatepark are bought with cash. The plain free ride flag is opened at no cost
	/// by OpenFreeRideMission.
	/// </summary>
	private bool isFreeRidePromzonaMissionOpened = false;
	private bool isFreeRideSkateparkMissionOpened = false;
	private bool isFreeRideMissionOpened = false;
	
	/// <summary>
	/// Current balance. Every change in this class is followed by a write of the playerCash key.
	/// Buy methods subtract only after checking playerCash &gt;= price, so purchases alone cannot
	/// take the balance below zero.
	/// </summary>
	private int playerCash = 0;
	
	/// <summary>
	/// Ad-removal flag. It is set by the cash purchase, by the IAP reward handler or by
	/// RemoveAdsForFree, and it is stored as 1 in the noAds key.
	/// </summary>
	private bool noAds = false;
	
	/// <summary>
	/// Assigned in Awake to the component being awakened, and read by other code to reach the save
	/// state.
	/// </summary>
	public static NewPersistentPlayerData Instance { get; private set; }
	
	/// <summary>
	/// Reloads every persisted field from PlayerPrefs and replaces whatever the fields held. The
	/// first-run bonus is not paid again because gotFirstHandCash is already 1 after the first
	/// load.
	/// </summary>
	public void Refresh ()
	{
		initPersistentData();
	}
	
    /// <summary>
    /// Loads all persisted fields and writes back defaults for missing values. Flags read true only
    /// for a stored 1. Picks read the stored int as given. Stats treat 0 as missing. Fields for
    /// options opened from the start have no key and keep their initializers.
    /// </summary>
    private void initPersistentData()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts from 0 before
		// the bonus below is added.
		playerCash = PlayerPrefs.GetInt("playerCash");
		
		// gotFirstHandCash also serves as the first-run marker: it reads 0 only while the key is
		// absent, or if it was stored as 0.
		bool isFirstStart = PlayerPrefs.GetInt("gotFirstHandCash") == 0;
		
		if (isFirstStart) {
			// The marker and the new balance are written and saved together, so a later load sees
			// 1 and skips the bonus. Example: on a fresh install the balance goes from 0 to 200
			// and both keys are saved.
			PlayerPrefs.SetInt("gotFirstHandCash", 1);
			playerCash += FIRST_HAND_CASH;
			PlayerPrefs.SetInt("playerCash", playerCash);
			PlayerPrefs.Save();
		}
		
		// Valid levels start at 10, so a stored 0 means the stat was never written. The default is
		// written back and saved at once, so later loads read 10 directly. The same pattern
		// repeats for each of the eight stats below.
		shesterkaSpeed = PlayerPrefs.GetInt("shesterkaSpeed");
		if (shesterkaSpeed == 0) {
			PlayerPrefs.SetInt("shesterkaSpeed", 10);
			PlayerPrefs.Save();
			shesterkaSpeed = 10;
		}
		
		shesterkaAccel = PlayerPrefs.GetInt("shesterkaAccel");
		if (shesterkaAccel == 0) {
			PlayerPrefs.SetInt("shesterkaAccel", 10);
			PlayerPrefs.Save();
			shesterkaAccel = 10;
		}
		
		shesterkaBreak = PlayerPrefs.GetInt("shesterkaBreak");
		if (shesterkaBreak == 0) {
			PlayerPrefs.SetInt("shesterkaBreak", 10);
			PlayerPrefs.Save();
			shesterkaBreak = 10;
		}
		
		shesterkaTraction = PlayerPrefs.GetInt("shesterkaTraction");
		if (shesterkaTraction == 0) {
			PlayerPrefs.SetInt("shesterkaTraction", 10);
			PlayerPrefs.Save();
			shesterkaTraction = 10;
		}
		
		// Stored as 1 by BuyPriora. Any other value, including the 0 of a missing key, reads as
		// not bought.
		isPrioraOpened = PlayerPrefs.GetInt("isPrioraOpened") == 1;
		
		// Seeding these stats even while the car is locked makes the upgrade price getters work
		// for car index 1 from the start. Example: GetCarUpgradeSpeedCurrentPrice(1) returns 50 on
		// a fresh save.
		prioraSpeed = PlayerPrefs.GetInt("prioraSpeed");
		if (prioraSpeed == 0) {
			PlayerPrefs.SetInt("prioraSpeed", 10);
			PlayerPrefs.Save();
			prioraSpeed = 10;
		}
		
		prioraAccel = PlayerPrefs.GetInt("prioraAccel");
		if (prioraAccel == 0) {
			PlayerPrefs.SetInt("prioraAccel", 10);
			PlayerPrefs.Save();
			prioraAccel = 10;
		}
		
		prioraBreak = PlayerPrefs.GetInt("prioraBreak");
		if (prioraBreak == 0) {
			PlayerPrefs.SetInt("prioraBreak", 10);
			PlayerPrefs.Save();
			prioraBreak = 10;
		}
		
		prioraTraction = PlayerPrefs.GetInt("prioraTraction");
		if (prioraTraction == 0) {
			PlayerPrefs.SetInt("prioraTraction", 10);
			PlayerPrefs.Save();
			prioraTraction = 10;
		}
		
		// Amortizator
		is75FrontDampOpened = PlayerPrefs.GetInt("is75FrontDampOpened") == 1;
		// These flags, like the 75 flag just above, read 1 as opened. That is the value every Buy
		// method writes. The 100 option has no key and keeps its true initializer.
		is50FrontDampOpened = PlayerPrefs.GetInt("is50FrontDampOpened") == 1;
		is25FrontDampOpened = PlayerPrefs.GetInt("is25FrontDampOpened") == 1;
		is0FrontDampOpened = PlayerPrefs.GetInt("is0FrontDampOpened") == 1;
		is75FrontDampPrioraOpened = PlayerPrefs.GetInt("is75FrontDampPrioraOpened") == 1;
		is50FrontDampPrioraOpened = PlayerPrefs.GetInt("is50FrontDampPrioraOpened") == 1;
		is25FrontDampPrioraOpened = PlayerPrefs.GetInt("is25FrontDampPrioraOpened") == 1;
		is0FrontDampPrioraOpened = PlayerPrefs.GetInt("is0FrontDampPrioraOpened") == 1;
		// Picked indices load without a range or opened check. A missing key gives 0, the starting
		// option for each car.
		pickedFrontDamp = PlayerPrefs.GetInt("pickedFrontDamp");
		pickedFrontDampPriora = PlayerPrefs.GetInt("pickedFrontDampPriora");
		
		// The rear set mirrors the front: four bought flags per car, and the 100 option stays
		// opened from its initializer.
		is75BackDampOpened = PlayerPrefs.GetInt("is75BackDampOpened") == 1;
		is50BackDampOpened = PlayerPrefs.GetInt("is50BackDampOpened") == 1;
		is25BackDampOpened = PlayerPrefs.GetInt("is25BackDampOpened") == 1;
		is0BackDampOpened = PlayerPrefs.GetInt("is0BackDampOpened") == 1;
		is75BackDampPrioraOpened = PlayerPrefs.GetInt("is75BackDampPrioraOpened") == 1;
		is50BackDampPrioraOpened = PlayerPrefs.GetInt("is50BackDampPrioraOpened") == 1;
		is25BackDampPrioraOpened = PlayerPrefs.GetInt("is25BackDampPrioraOpened") == 1;
		is0BackDampPrioraOpened = PlayerPrefs.GetInt("is0BackDampPrioraOpened") == 1;
		pickedBackDamp = PlayerPrefs.GetInt("pickedBackDamp");
		pickedBackDampPriora = PlayerPrefs.GetInt("pickedBackDampPriora");
		
		// Glass colors
		isGlassBlackColorOpened = PlayerPrefs.GetInt("isGlassBlackColorOpened") == 1;
		// Glass colors from black onward come from keys. White, slot 0, has no key and stays
		// opened.
		isGlassPinkColorOpened = PlayerPrefs.GetInt("isGlassPinkColorOpened") == 1;
		isGlassBlueColorOpened = PlayerPrefs.GetInt("isGlassBlueColorOpened") == 1;
		isGlassGreenColorOpened = PlayerPrefs.GetInt("isGlassGreenColorOpened") == 1;
		isGlassRedColorOpened = PlayerPrefs.GetInt("isGlassRedColorOpened") == 1;
		isGlassDarkBlueColorOpened = PlayerPrefs.GetInt("isGlassDarkBlueColorOpened") == 1;
		isGlassYellowColorOpened = PlayerPrefs.GetInt("isGlassYellowColorOpened") == 1;
		isGlassOrangeColorOpened = PlayerPrefs.GetInt("isGlassOrangeColorOpened") == 1;
		// Holds the last glass slot picked or bought, or 0 on a fresh save.
		pickedGlassColor = PlayerPrefs.GetInt("pickedGlassColor");
		
		// Wheels colors
		isWheelsBlackColorOpened = PlayerPrefs.GetInt("isWheelsBlackColorOpened") == 1;
		// Both wheel-color sets load from separate keys. The Priora-suffixed keys belong to the
		// isPriora true set.
		isWheelsPinkColorOpened = PlayerPrefs.GetInt("isWheelsPinkColorOpened") == 1;
		isWheelsBlueColorOpened = PlayerPrefs.GetInt("isWheelsBlueColorOpened") == 1;
		isWheelsGreenColorOpened = PlayerPrefs.GetInt("isWheelsGreenColorOpened") == 1;
		isWheelsRedColorOpened = PlayerPrefs.GetInt("isWheelsRedColorOpened") == 1;
		isWheelsDarkBlueColorOpened = PlayerPrefs.GetInt("isWheelsDarkBlueColorOpened") == 1;
		isWheelsYellowColorOpened = PlayerPrefs.GetInt("isWheelsYellowColorOpened") == 1;
		isWheelsOrangeColorOpened = PlayerPrefs.GetInt("isWheelsOrangeColorOpened") == 1;
		isWheelsBlackColorPrioraOpened = PlayerPrefs.GetInt("isWheelsBlackColorPrioraOpened") == 1;
		isWheelsPinkColorPrioraOpened = PlayerPrefs.GetInt("isWheelsPinkColorPrioraOpened") == 1;
		isWheelsBlueColorPrioraOpened = PlayerPrefs.GetInt("isWheelsBlueColorPrioraOpened") == 1;
		isWheelsGreenColorPrioraOpened = PlayerPrefs.GetInt("isWheelsGreenColorPrioraOpened") == 1;
		isWheelsRedColorPrioraOpened = PlayerPrefs.GetInt("isWheelsRedColorPrioraOpened") == 1;
		isWheelsDarkBlueColorPrioraOpened = PlayerPrefs.GetInt("isWheelsDarkBlueColorPrioraOpened") == 1;
		isWheelsYellowColorPrioraOpened = PlayerPrefs.GetInt("isWheelsYellowColorPrioraOpened") == 1;
		isWheelsOrangeColorPrioraOpened = PlayerPrefs.GetInt("isWheelsOrangeColorPrioraOpened") == 1;
		// Each car's picked wheel color is kept separately, so changing one car leaves the other
		// untouched.
		pickedWheelsColor = PlayerPrefs.GetInt("pickedWheelsColor");
		pickedWheelsColorPriora = PlayerPrefs.GetInt("pickedWheelsColorPriora");
		
		// Body colors
		isBodyBlackColorOpened = PlayerPrefs.GetInt("isBodyBlackColorOpened") == 1;
		// Body colors load the same way as wheel colors: eight keys per car, with white always
		// opened.
		isBodyPinkColorOpened = PlayerPrefs.GetInt("isBodyPinkColorOpened") == 1;
		isBodyBlueColorOpened = PlayerPrefs.GetInt("isBodyBlueColorOpened") == 1;
		isBodyGreenColorOpened = PlayerPrefs.GetInt("isBodyGreenColorOpened") == 1;
		isBodyRedColorOpened = PlayerPrefs.GetInt("isBodyRedColorOpened") == 1;
		isBodyDarkBlueColorOpened = PlayerPrefs.GetInt("isBodyDarkBlueColorOpened") == 1;
		isBodyYellowColorOpened = PlayerPrefs.GetInt("isBodyYellowColorOpened") == 1;
		isBodyOrangeColorOpened = PlayerPrefs.GetInt("isBodyOrangeColorOpened") == 1;
		isBodyBlackColorPrioraOpened = PlayerPrefs.GetInt("isBodyBlackColorPrioraOpened") == 1;
		isBodyPinkColorPrioraOpened = PlayerPrefs.GetInt("isBodyPinkColorPrioraOpened") == 1;
		isBodyBlueColorPrioraOpened = PlayerPrefs.GetInt("isBodyBlueColorPrioraOpened") == 1;
		isBodyGreenColorPrioraOpened = PlayerPrefs.GetInt("isBodyGreenColorPrioraOpened") == 1;
		isBodyRedColorPrioraOpened = PlayerPrefs.GetInt("isBodyRedColorPrioraOpened") == 1;
		isBodyDarkBlueColorPrioraOpened = PlayerPrefs.GetInt("isBodyDarkBlueColorPrioraOpened") == 1;
		isBodyYellowColorPrioraOpened = PlayerPrefs.GetInt("isBodyYellowColorPrioraOpened") == 1;
		isBodyOrangeColorPrioraOpened = PlayerPrefs.GetInt("isBodyOrangeColorPrioraOpened") == 1;
		pickedBodyColor = PlayerPrefs.GetInt("pickedBodyColor");
		pickedBodyColorPriora = PlayerPrefs.GetInt("pickedBodyColorPriora");
		
		// Back Headlamps colors
		isBackHeadlampsBlackColorOpened = PlayerPrefs.GetInt("isBackHeadlampsBlackColorOpened") == 1;
		// Back headlamp colors keep a single set, so there are no Priora-suffixed keys here.
		isBackHeadlampsPinkColorOpened = PlayerPrefs.GetInt("isBackHeadlampsPinkColorOpened") == 1;
		isBackHeadlampsBlueColorOpened = PlayerPrefs.GetInt("isBackHeadlampsBlueColorOpened") == 1;
		isBackHeadlampsGreenColorOpened = PlayerPrefs.GetInt("isBackHeadlampsGreenColorOpened") == 1;
		isBackHeadlampsRedColorOpened = PlayerPrefs.GetInt("isBackHeadlampsRedColorOpened") == 1;
		isBackHeadlampsDarkBlueColorOpened = PlayerPrefs.GetInt("isBackHeadlampsDarkBlueColorOpened") == 1;
		isBackHeadlampsYellowColorOpened = PlayerPrefs.GetInt("isBackHeadlampsYellowColorOpened") == 1;
		isBackHeadlampsOrangeColorOpened = PlayerPrefs.GetInt("isBackHeadlampsOrangeColorOpened") == 1;
		pickedBackHeadlampsColor = PlayerPrefs.GetInt("pickedBackHeadlampsColor");
		
		// Front Headlamps colors
		isFrontHeadlampsBlackColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsBlackColorOpened") == 1;
		// Front headlamp flags load here. Their picked index loads a few lines further down, with
		// the wheel picks.
		isFrontHeadlampsPinkColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsPinkColorOpened") == 1;
		isFrontHeadlampsBlueColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsBlueColorOpened") == 1;
		isFrontHeadlampsGreenColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsGreenColorOpened") == 1;
		isFrontHeadlampsRedColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsRedColorOpened") == 1;
		isFrontHeadlampsDarkBlueColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsDarkBlueColorOpened") == 1;
		isFrontHeadlampsYellowColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsYellowColorOpened") == 1;
		isFrontHeadlampsOrangeColorOpened = PlayerPrefs.GetInt("isFrontHeadlampsOrangeColorOpened") == 1;
		
		// Wheels
		isWheel2Opened = PlayerPrefs.GetInt("isWheel2Opened") == 1;
		// Only wheels 2 through 5 have keys, for each car. Wheel 1 stays opened from its
		// initializer.
		isWheel3Opened = PlayerPrefs.GetInt("isWheel3Opened") == 1;
		isWheel4Opened = PlayerPrefs.GetInt("isWheel4Opened") == 1;
		isWheel5Opened = PlayerPrefs.GetInt("isWheel5Opened") == 1;
		isWheel2PrioraOpened = PlayerPrefs.GetInt("isWheel2PrioraOpened") == 1;
		isWheel3PrioraOpened = PlayerPrefs.GetInt("isWheel3PrioraOpened") == 1;
		isWheel4PrioraOpened = PlayerPrefs.GetInt("isWheel4PrioraOpened") == 1;
		isWheel5PrioraOpened = PlayerPrefs.GetInt("isWheel5PrioraOpened") == 1;
		// The picked wheel for each car and the picked front headlamp color are loaded here. Like
		// every pick, each defaults to 0 when absent.
		pickedWheel = PlayerPrefs.GetInt("pickedWheel");
		pickedWheelPriora = PlayerPrefs.GetInt("pickedWheelPriora");
		pickedFrontHeadlampsColor = PlayerPrefs.GetInt("pickedFrontHeadlampsColor");
		
		// Time Racing Missions
		isTimeRacingMission2Opened = PlayerPrefs.GetInt("isTimeRacingMission2Opened") == 1;
		// Time missions 2 to 5 load from keys. Mission 1 keeps its true initializer.
		isTimeRacingMission3Opened = PlayerPrefs.GetInt("isTimeRacingMission3Opened") == 1;
		isTimeRacingMission4Opened = PlayerPrefs.GetInt("isTimeRacingMission4Opened") == 1;
		isTimeRacingMission5Opened = PlayerPrefs.GetInt("isTimeRacingMission5Opened") == 1;
		
		// Radar Racing Missions
		isRadarRacingMission2Opened = PlayerPrefs.GetInt("isRadarRacingMission2Opened") == 1;
		// Radar missions follow the same layout as the time missions.
		isRadarRacingMission3Opened = PlayerPrefs.GetInt("isRadarRacingMission3Opened") == 1;
		isRadarRacingMission4Opened = PlayerPrefs.GetInt("isRadarRacingMission4Opened") == 1;
		isRadarRacingMission5Opened = PlayerPrefs.GetInt("isRadarRacingMission5Opened") == 1;
		
		// Trial Racing Missions
		isTrialRacingMission2Opened = PlayerPrefs.GetInt("isTrialRacingMission2Opened") == 1;
		// Trial missions run to 6. The three free ride flags load right after them and follow the
		// same 1 = opened rule.
		isTrialRacingMission3Opened = PlayerPrefs.GetInt("isTrialRacingMission3Opened") == 1;
		isTrialRacingMission4Opened = PlayerPrefs.GetInt("isTrialRacingMission4Opened") == 1;
		isTrialRacingMission5Opened = PlayerPrefs.GetInt("isTrialRacingMission5Opened") == 1;
		isTrialRacingMission6Opened = PlayerPrefs.GetInt("isTrialRacingMission6Opened") == 1;
		isFreeRidePromzonaMissionOpened = PlayerPrefs.GetInt("isFreeRidePromzonaMissionOpened") == 1;
		isFreeRideSkateparkMissionOpened = PlayerPrefs.GetInt("isFreeRideSkateparkMissionOpened") == 1;
		isFreeRideMissionOpened = PlayerPrefs.GetInt("isFreeRideMissionOpened") == 1;
		
		// noAds is true only for a stored 1, so a fresh install shows ads until one of the removal
		// paths runs.
		noAds = PlayerPrefs.GetInt("noAds") == 1;
	}
	
	public bool GetIsPrioraOpenned()
	{
		return isPrioraOpened;
	}
	
	/// <summary>
	/// Adds a fixed 150 and saves at once. Example: a balance of 200 becomes 350.
	/// RewardPlayerWithCash does the same with an amount chosen by the caller.
	/// </summary>
	public void RewardPlayerWithUnskippableAd()
	{
		playerCash += 150;
		PlayerPrefs.SetInt("playerCash", playerCash);
		PlayerPrefs.Save();
	}
	
	public int GetPlayerCash()
	{
		return playerCash;
	}
	
	// Glass colors
	public bool GetIsGlassColorOpened(int colorIndex)
	{
		// Maps a color slot 0-8 to its flag. Any other index falls through to false, so an
		// out-of-range slot reads as locked instead of throwing.
		switch (colorIndex) {
			case 0:
				return isGlassWhiteColorOpened;
			case 1:
				return isGlassBlackColorOpened;
			case 2:
				return isGlassPinkColorOpened;
			case 3:
				return isGlassBlueColorOpened;
			case 4:
				return isGlassGreenColorOpened;
			case 5:
				return isGlassRedColorOpened;
			case 6:
				return isGlassDarkBlueColorOpened;
			case 7:
				return isGlassYellowColorOpened;
			case 8:
				return isGlassOrangeColorOpened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Succeeds only with enough cash and a slot from 1 to 8. Slot 0 is excluded because white is
	/// opened from the start. Example: with cash 500 and slot 3, cash becomes 200,
	/// isGlassBlueColorOpened becomes true, pickedGlassColor becomes 3 and the method returns true.
	/// With cash 299 nothing changes and it returns false.
	/// </summary>
	public bool BuyGlassColor(int colorIndex)
	{
		if (playerCash >= GLASS_COLOR_PRICE &&
			colorIndex >= 1 &&
			colorIndex <= 8) {
			
			// Cash is deducted before the switch. The range check above guarantees that exactly
			// one case matches, so each charge is paired with a flag being opened.
			playerCash -= GLASS_COLOR_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			switch (colorIndex) {
				
				case 1:
					isGlassBlackColorOpened = true;
					PlayerPrefs.SetInt("isGlassBlackColorOpened", 1);
					break;
				case 2:
					isGlassPinkColorOpened = true;
					PlayerPrefs.SetInt("isGlassPinkColorOpened", 1);
					break;
				case 3:
					isGlassBlueColorOpened = true;
					PlayerPrefs.SetInt("isGlassBlueColorOpened", 1);
					break;
				case 4:
					isGlassGreenColorOpened = true;
					PlayerPrefs.SetInt("isGlassGreenColorOpened", 1);
					break;
				case 5:
					isGlassRedColorOpened = true;
					PlayerPrefs.SetInt("isGlassRedColorOpened", 1);
					break;
				case 6:
					isGlassDarkBlueColorOpened = true;
					PlayerPrefs.SetInt("isGlassDarkBlueColorOpened", 1);
					break;
				case 7:
					isGlassYellowColorOpened = true;
					PlayerPrefs.SetInt("isGlassYellowColorOpened", 1);
					break;
				case 8:
					isGlassOrangeColorOpened = true;
					PlayerPrefs.SetInt("isGlassOrangeColorOpened", 1);
					break;
			}
			
			// A purchase also equips the color, so a successful buy needs no separate
			// PickGlassColor call.
			pickedGlassColor = colorIndex;
			PlayerPrefs.SetInt("pickedGlassColor", pickedGlassColor);
			
			// One Save after all the SetInt calls flushes cash, flag and pick together. The
			// analytics call comes afterwards, so the purchase is already stored when analytics
			// runs.
			PlayerPrefs.Save();
			
			AnalyticsDirector.Instance.BuyGlassColor(colorIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stores the index as given. There is no opened or range check here, so any gating has to
	/// happen before the call, for example through GetIsGlassColorOpened.
	/// </summary>
	public void PickGlassColor(int colorIndex)
	{
		pickedGlassColor = colorIndex;
		PlayerPrefs.SetInt("pickedGlassColor", pickedGlassColor);
		PlayerPrefs.Save();
	}
	
	public int GetPickedGlassColor()
	{
		return pickedGlassColor;
	}
	
	// Wheels colors
	public bool GetIsWheelsColorOpened(int colorIndex, bool isPriora)
	{
		// Same slot order as glass, but isPriora chooses which car's set is read. Indices outside
		// 0-8 return false for either car.
		switch (colorIndex) {
			case 0:
				return isPriora ? isWheelsWhiteColorPrioraOpened : isWheelsWhiteColorOpened;
			case 1:
				return isPriora ? isWheelsBlackColorPrioraOpened : isWheelsBlackColorOpened;
			case 2:
				return isPriora ? isWheelsPinkColorPrioraOpened : isWheelsPinkColorOpened;
			case 3:
				return isPriora ? isWheelsBlueColorPrioraOpened : isWheelsBlueColorOpened;
			case 4:
				return isPriora ? isWheelsGreenColorPrioraOpened : isWheelsGreenColorOpened;
			case 5:
				return isPriora ? isWheelsRedColorPrioraOpened : isWheelsRedColorOpened;
			case 6:
				return isPriora ? isWheelsDarkBlueColorPrioraOpened : isWheelsDarkBlueColorOpened;
			case 7:
				return isPriora ? isWheelsYellowColorPrioraOpened : isWheelsYellowColorOpened;
			case 8:
				return isPriora ? isWheelsOrangeColorPrioraOpened : isWheelsOrangeColorOpened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Costs 450 for either car and accepts slots 1-8. isPriora chooses both the flag that opens
	/// and the pick that changes. Example: with cash 1000, slot 2 and isPriora false, cash becomes
	/// 550, isWheelsPinkColorOpened becomes true and pickedWheelsColor becomes 2.
	/// </summary>
	public bool BuyWheelsColor(int colorIndex, bool isPriora)
	{
		if (playerCash >= WHEELS_COLOR_PRICE &&
			colorIndex >= 1 &&
			colorIndex <= 8) {
			
			// The charge does not depend on isPriora, so opening a color for one car does not open
			// it for the other. The second car has to be bought separately.
			playerCash -= WHEELS_COLOR_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			switch (colorIndex) {
				
				case 1:
					if (isPriora) {
						isWheelsBlackColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsBlackColorPrioraOpened", 1);
					} else {
						isWheelsBlackColorOpened = true;
						PlayerPrefs.SetInt("isWheelsBlackColorOpened", 1);
					}
					break;
				case 2:
					if (isPriora) {
						isWheelsPinkColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsPinkColorPrioraOpened", 1);
					} else {
						isWheelsPinkColorOpened = true;
						PlayerPrefs.SetInt("isWheelsPinkColorOpened", 1);
					}
					break;
				case 3:
					if (isPriora) {
						isWheelsBlueColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsBlueColorPrioraOpened", 1);
					} else {
						isWheelsBlueColorOpened = true;
						PlayerPrefs.SetInt("isWheelsBlueColorOpened", 1);
					}
					break;
				case 4:
					if (isPriora) {
						isWheelsGreenColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsGreenColorPrioraOpened", 1);
					} else {
						isWheelsGreenColorOpened = true;
						PlayerPrefs.SetInt("isWheelsGreenColorOpened", 1);
					}
					break;
				case 5:
					if (isPriora) {
						isWheelsRedColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsRedColorPrioraOpened", 1);
					} else {
						isWheelsRedColorOpened = true;
						PlayerPrefs.SetInt("isWheelsRedColorOpened", 1);
					}
					break;
				case 6:
					if (isPriora) {
						isWheelsDarkBlueColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsDarkBlueColorPrioraOpened", 1);
					} else {
						isWheelsDarkBlueColorOpened = true;
						PlayerPrefs.SetInt("isWheelsDarkBlueColorOpened", 1);
					}
					break;
				case 7:
					if (isPriora) {
						isWheelsYellowColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsYellowColorPrioraOpened", 1);
					} else {
						isWheelsYellowColorOpened = true;
						PlayerPrefs.SetInt("isWheelsYellowColorOpened", 1);
					}
					break;
				case 8:
					if (isPriora) {
						isWheelsOrangeColorPrioraOpened = true;
						PlayerPrefs.SetInt("isWheelsOrangeColorPrioraOpened", 1);
					} else {
						isWheelsOrangeColorOpened = true;
						PlayerPrefs.SetInt("isWheelsOrangeColorOpened", 1);
					}
					break;
			}
			
			// The pick goes into the same car's set as the flag opened above, so the bought color
			// is equipped on that car only.
			if (isPriora) {
				pickedWheelsColorPriora = colorIndex;
				PlayerPrefs.SetInt("pickedWheelsColorPriora", pickedWheelsColorPriora);
			} else {
				pickedWheelsColor = colorIndex;
				PlayerPrefs.SetInt("pickedWheelsColor", pickedWheelsColor);
			}
			
			PlayerPrefs.Save();
			
			// Only the slot index is passed to analytics. The isPriora choice is not included in
			// the report.
			AnalyticsDirector.Instance.BuyWheelColor(colorIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stores the chosen car's pick as given, without checking the opened flag or the range.
	/// GetPickedWheelsColor returns it unchanged.
	/// </summary>
	public void PickWheelsColor(int colorIndex, bool isPriora)
	{
		if (isPriora) {
			pickedWheelsColorPriora = colorIndex;
			PlayerPrefs.SetInt("pickedWheelsColorPriora", pickedWheelsColorPriora);
		} else {
			pickedWheelsColor = colorIndex;
			PlayerPrefs.SetInt("pickedWheelsColor", pickedWheelsColor);
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Each car keeps its own pick, so the two cars can show different wheel colors.
	/// </summary>
	public int GetPickedWheelsColor(bool isPriora)
	{
		return isPriora ? pickedWheelsColorPriora : pickedWheelsColor;
	}
	
	// Body colors
	public bool GetIsBodyColorOpened(int colorIndex, bool isPriora)
	{
		// Chooses the body-color flag for slot 0-8 on the selected car. Anything outside that
		// range reads as locked.
		switch (colorIndex) {
			case 0:
				return isPriora ? isBodyWhiteColorPrioraOpened : isBodyWhiteColorOpened;
			case 1:
				return isPriora ? isBodyBlackColorPrioraOpened : isBodyBlackColorOpened;
			case 2:
				return isPriora ? isBodyPinkColorPrioraOpened : isBodyPinkColorOpened;
			case 3:
				return isPriora ? isBodyBlueColorPrioraOpened : isBodyBlueColorOpened;
			case 4:
				return isPriora ? isBodyGreenColorPrioraOpened : isBodyGreenColorOpened;
			case 5:
				return isPriora ? isBodyRedColorPrioraOpened : isBodyRedColorOpened;
			case 6:
				return isPriora ? isBodyDarkBlueColorPrioraOpened : isBodyDarkBlueColorOpened;
			case 7:
				return isPriora ? isBodyYellowColorPrioraOpened : isBodyYellowColorOpened;
			case 8:
				return isPriora ? isBodyOrangeColorPrioraOpened : isBodyOrangeColorOpened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Costs 1200, the most of any color. Example: with cash 1500, slot 5 and isPriora true, cash
	/// becomes 300, isBodyRedColorPrioraOpened becomes true and pickedBodyColorPriora becomes 5. A
	/// balance below 1200 or a slot outside 1-8 leaves everything unchanged and returns false.
	/// </summary>
	public bool BuyBodyColor(int colorIndex, bool isPriora)
	{
		if (playerCash >= BODY_COLOR_PRICE &&
			colorIndex >= 1 &&
			colorIndex <= 8) {
			
			playerCash -= BODY_COLOR_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			switch (colorIndex) {
				
				case 1:
					if (isPriora) {
						isBodyBlackColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyBlackColorPrioraOpened", 1);
					} else {
						isBodyBlackColorOpened = true;
						PlayerPrefs.SetInt("isBodyBlackColorOpened", 1);
					}
					break;
				case 2:
					if (isPriora) {
						isBodyPinkColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyPinkColorPrioraOpened", 1);
					} else {
						isBodyPinkColorOpened = true;
						PlayerPrefs.SetInt("isBodyPinkColorOpened", 1);
					}
					break;
				case 3:
					if (isPriora) {
						isBodyBlueColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyBlueColorPrioraOpened", 1);
					} else {
						isBodyBlueColorOpened = true;
						PlayerPrefs.SetInt("isBodyBlueColorOpened", 1);
					}
					break;
				case 4:
					if (isPriora) {
						isBodyGreenColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyGreenColorPrioraOpened", 1);
					} else {
						isBodyGreenColorOpened = true;
						PlayerPrefs.SetInt("isBodyGreenColorOpened", 1);
					}
					break;
				case 5:
					if (isPriora) {
						isBodyRedColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyRedColorPrioraOpened", 1);
					} else {
						isBodyRedColorOpened = true;
						PlayerPrefs.SetInt("isBodyRedColorOpened", 1);
					}
					break;
				case 6:
					if (isPriora) {
						isBodyDarkBlueColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyDarkBlueColorPrioraOpened", 1);
					} else {
						isBodyDarkBlueColorOpened = true;
						PlayerPrefs.SetInt("isBodyDarkBlueColorOpened", 1);
					}
					break;
				case 7:
					if (isPriora) {
						isBodyYellowColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyYellowColorPrioraOpened", 1);
					} else {
						isBodyYellowColorOpened = true;
						PlayerPrefs.SetInt("isBodyYellowColorOpened", 1);
					}
					break;
				case 8:
					if (isPriora) {
						isBodyOrangeColorPrioraOpened = true;
						PlayerPrefs.SetInt("isBodyOrangeColorPrioraOpened", 1);
					} else {
						isBodyOrangeColorOpened = true;
						PlayerPrefs.SetInt("isBodyOrangeColorOpened", 1);
					}
					break;
			}
			
			// As with wheels, the pick changes only for the car whose flag was just opened.
			if (isPriora) {
				pickedBodyColorPriora = colorIndex;
				PlayerPrefs.SetInt("pickedBodyColorPriora", pickedBodyColorPriora);
			} else {
				pickedBodyColor = colorIndex;
				PlayerPrefs.SetInt("pickedBodyColor", pickedBodyColor);
			}
			
			PlayerPrefs.Save();
			
			AnalyticsDirector.Instance.BuyBodyColor(colorIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Writes the body-color pick for the selected car and saves it. No opened or range check is
	/// made here.
	/// </summary>
	public void PickBodyColor(int colorIndex, bool isPriora)
	{
		if (isPriora) {
			pickedBodyColorPriora = colorIndex;
			PlayerPrefs.SetInt("pickedBodyColorPriora", pickedBodyColorPriora);
		} else {
			pickedBodyColor = colorIndex;
			PlayerPrefs.SetInt("pickedBodyColor", pickedBodyColor);
		}
			
		PlayerPrefs.Save();
	}
	
	public int GetPickedBodyColor(bool isPriora)
	{
		return isPriora ? pickedBodyColorPriora : pickedBodyColor;
	}
	
	// Back Headlamps colors
	public bool GetIsBackHeadlampsColorOpened(int colorIndex)
	{
		// A single set shared by both cars. Slot order is the same as for glass, and out-of-range
		// indices read false.
		switch (colorIndex) {
			case 0:
				return isBackHeadlampsWhiteColorOpened;
			case 1:
				return isBackHeadlampsBlackColorOpened;
			case 2:
				return isBackHeadlampsPinkColorOpened;
			case 3:
				return isBackHeadlampsBlueColorOpened;
			case 4:
				return isBackHeadlampsGreenColorOpened;
			case 5:
				return isBackHeadlampsRedColorOpened;
			case 6:
				return isBackHeadlampsDarkBlueColorOpened;
			case 7:
				return isBackHeadlampsYellowColorOpened;
			case 8:
				return isBackHeadlampsOrangeColorOpened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Costs 250, the cheapest part purchase. Example: with cash 260 and slot 8, cash becomes 10,
	/// orange opens and pickedBackHeadlampsColor becomes 8.
	/// </summary>
	public bool BuyBackHeadlampsColor(int colorIndex)
	{
		if (playerCash >= BACK_HEADLAMPS_COLOR_PRICE &&
			colorIndex >= 1 &&
			colorIndex <= 8) {
			
			playerCash -= BACK_HEADLAMPS_COLOR_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			switch (colorIndex) {
				
				case 1:
					isBackHeadlampsBlackColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsBlackColorOpened", 1);
					break;
				case 2:
					isBackHeadlampsPinkColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsPinkColorOpened", 1);
					break;
				case 3:
					isBackHeadlampsBlueColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsBlueColorOpened", 1);
					break;
				case 4:
					isBackHeadlampsGreenColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsGreenColorOpened", 1);
					break;
				case 5:
					isBackHeadlampsRedColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsRedColorOpened", 1);
					break;
				case 6:
					isBackHeadlampsDarkBlueColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsDarkBlueColorOpened", 1);
					break;
				case 7:
					isBackHeadlampsYellowColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsYellowColorOpened", 1);
					break;
				case 8:
					isBackHeadlampsOrangeColorOpened = true;
					PlayerPrefs.SetInt("isBackHeadlampsOrangeColorOpened", 1);
					break;
			}
			
			// Equips the new color immediately, in the same save as the charge.
			pickedBackHeadlampsColor = colorIndex;
			PlayerPrefs.SetInt("pickedBackHeadlampsColor", pickedBackHeadlampsColor);
			
			PlayerPrefs.Save();
			
			// This purchase is reported under a rear-lights name in analytics, and only the slot
			// index is sent.
			AnalyticsDirector.Instance.BuyRearLightsColor(colorIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stores the pick as given and saves at once. GetPickedBackHeadlampsColor returns the same
	/// value.
	/// </summary>
	public void PickBackHeadlampsColor(int colorIndex)
	{
		pickedBackHeadlampsColor = colorIndex;
		PlayerPrefs.SetInt("pickedBackHeadlampsColor", pickedBackHeadlampsColor);
		PlayerPrefs.Save();
	}
	
	public int GetPickedBackHeadlampsColor()
	{
		return pickedBackHeadlampsColor;
	}
	
	// Front Headlamps colors
	public bool GetIsFrontHeadlampsColorOpened(int colorIndex)
	{
		// Front headlamps have one set for both cars. Slots outside 0-8 return false.
		switch (colorIndex) {
			case 0:
				return isFrontHeadlampsWhiteColorOpened;
			case 1:
				return isFrontHeadlampsBlackColorOpened;
			case 2:
				return isFrontHeadlampsPinkColorOpened;
			case 3:
				return isFrontHeadlampsBlueColorOpened;
			case 4:
				return isFrontHeadlampsGreenColorOpened;
			case 5:
				return isFrontHeadlampsRedColorOpened;
			case 6:
				return isFrontHeadlampsDarkBlueColorOpened;
			case 7:
				return isFrontHeadlampsYellowColorOpened;
			case 8:
				return isFrontHeadlampsOrangeColorOpened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Costs 300 and accepts slots 1-8. A successful buy also equips the color and is reported as a
	/// front-lights purchase.
	/// </summary>
	public bool BuyFrontHeadlampsColor(int colorIndex)
	{
		if (playerCash >= FRONT_HEADLAMPS_COLOR_PRICE &&
			colorIndex >= 1 &&
			colorIndex <= 8) {
			
			playerCash -= FRONT_HEADLAMPS_COLOR_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			switch (colorIndex) {
				
				case 1:
					isFrontHeadlampsBlackColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsBlackColorOpened", 1);
					break;
				case 2:
					isFrontHeadlampsPinkColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsPinkColorOpened", 1);
					break;
				case 3:
					isFrontHeadlampsBlueColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsBlueColorOpened", 1);
					break;
				case 4:
					isFrontHeadlampsGreenColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsGreenColorOpened", 1);
					break;
				case 5:
					isFrontHeadlampsRedColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsRedColorOpened", 1);
					break;
				case 6:
					isFrontHeadlampsDarkBlueColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsDarkBlueColorOpened", 1);
					break;
				case 7:
					isFrontHeadlampsYellowColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsYellowColorOpened", 1);
					break;
				case 8:
					isFrontHeadlampsOrangeColorOpened = true;
					PlayerPrefs.SetInt("isFrontHeadlampsOrangeColorOpened", 1);
					break;
			}
			
			// The pick is written with the other keys and flushed by the single Save below.
			pickedFrontHeadlampsColor = colorIndex;
			PlayerPrefs.SetInt("pickedFrontHeadlampsColor", pickedFrontHeadlampsColor);
			
			PlayerPrefs.Save();
			
			AnalyticsDirector.Instance.BuyFrontLightsColor(colorIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Writes the pick without validation and saves. On the next load it is restored from
	/// pickedFrontHeadlampsColor.
	/// </summary>
	public void PickFrontHeadlampsColor(int colorIndex)
	{
		pickedFrontHeadlampsColor = colorIndex;
		PlayerPrefs.SetInt("pickedFrontHeadlampsColor", pickedFrontHeadlampsColor);
		PlayerPrefs.Save();
	}
	
	public int GetPickedFrontHeadlampsColor()
	{
		return pickedFrontHeadlampsColor;
	}
	
	// Damps
	public bool GetIsFrontDampOpened(int dampIndex, bool isPriora)
	{
		// Index 0 returns the 100 flag, which is always opened, and indices 1-4 return the 75, 50,
		// 25 and 0 flags. isPriora chooses the car's set, and other indices return false.
		switch (dampIndex) {
			case 0:
				return isPriora ? is100FrontDampPrioraOpened : is100FrontDampOpened;
			case 1:
				return isPriora ? is75FrontDampPrioraOpened : is75FrontDampOpened;
			case 2:
				return isPriora ? is50FrontDampPrioraOpened : is50FrontDampOpened;
			case 3:
				return isPriora ? is25FrontDampPrioraOpened : is25FrontDampOpened;
			case 4:
				return isPriora ? is0FrontDampPrioraOpened : is0FrontDampOpened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Costs 1800 and accepts indices 1-4. Example: with cash 2000, index 3 and isPriora false,
	/// cash becomes 200, is25FrontDampOpened becomes true and pickedFrontDamp becomes 3. Index 0 is
	/// refused because that option is opened from the start.
	/// </summary>
	public bool BuyFrontDamp(int dampIndex, bool isPriora)
	{
		if (playerCash >= FRONT_DAMP_PRICE &&
			dampIndex >= 1 &&
			dampIndex <= 4) {
			
			// The deduction is made before the switch, and the 1-4 range check ensures a flag
			// opens for it.
			playerCash -= FRONT_DAMP_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			switch (dampIndex) {
				
				case 1:
					if (isPriora) {
						is75FrontDampPrioraOpened = true;
						PlayerPrefs.SetInt("is75FrontDampPrioraOpened", 1);
					} else {
						is75FrontDampOpened = true;
						PlayerPrefs.SetInt("is75FrontDampOpened", 1);
					}
					break;
					
				case 2:
					if (isPriora) {
						is50FrontDampPrioraOpened = true;
						PlayerPrefs.SetInt("is50FrontDampPrioraOpened", 1);
					} else {
						is50FrontDampOpened = true;
						PlayerPrefs.SetInt("is50FrontDampOpened", 1);
					}
					
					break;
					
				case 3:
					if (isPriora) {
						is25FrontDampPrioraOpened = true;
						PlayerPrefs.SetInt("is25FrontDampPrioraOpened", 1);
					} else {
						is25FrontDampOpened = true;
						PlayerPrefs.SetInt("is25FrontDampOpened", 1);
					}
					break;
					
				case 4:
					if (isPriora) {
						is0FrontDampPrioraOpened = true;
						PlayerPrefs.SetInt("is0FrontDampPrioraOpened", 1);
					} else {
						is0FrontDampOpened = true;
						PlayerPrefs.SetInt("is0FrontDampOpened", 1);
					}
					
					break;
			}
			
			// The bought damper becomes the picked one for the same car.
			if (isPriora) {
				pickedFrontDampPriora = dampIndex;
				PlayerPrefs.SetInt("pickedFrontDampPriora", pickedFrontDampPriora);
			} else {
				pickedFrontDamp = dampIndex;
				PlayerPrefs.SetInt("pickedFrontDamp", pickedFrontDamp);
			}
			
			PlayerPrefs.Save();
			
			// Analytics receives only the index, not which car was bought for.
			AnalyticsDirector.Instance.BuyFrontDamp(dampIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Sets the picked front damper for the selected car as given and saves. Callers use
	/// GetIsFrontDampOpened to check that the option is opened.
	/// </summary>
	public void PickFrontDamp(int dampIndex, bool isPriora)
	{
		if (isPriora) {
			pickedFrontDampPriora = dampIndex;
			PlayerPrefs.SetInt("pickedFrontDampPriora", pickedFrontDampPriora);
		} else {
			pickedFrontDamp = dampIndex;
			PlayerPrefs.SetInt("pickedFrontDamp", pickedFrontDamp);
		}
		
		PlayerPrefs.Save();
	}
	
	public int GetPickedFrontDamp(bool isPriora)
	{
		return isPriora ? pickedFrontDampPriora : pickedFrontDamp;
	}
	
	// Rear Dampers
	public bool GetIsBackDampOpened(int dampIndex, bool isPriora)
	{
		// Mirrors the front lookup: index 0 maps to the 100 option and index 4 to the 0 option,
		// and isPriora chooses the set.
		switch (dampIndex) {
			case 0:
				return isPriora ? is100BackDampPrioraOpened : is100BackDampOpened;
			case 1:
				return isPriora ? is75BackDampPrioraOpened : is75BackDampOpened;
			case 2:
				return isPriora ? is50BackDampPrioraOpened : is50BackDampOpened;
			case 3:
				return isPriora ? is25BackDampPrioraOpened : is25BackDampOpened;
			case 4:
				return isPriora ? is0BackDampPrioraOpened : is0BackDampOpened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Same price, range and order of steps as BuyFrontDamp, applied to the rear flags and picks.
	/// The purchase is reported as a rear damper.
	/// </summary>
	public bool BuyBackDamp(int dampIndex, bool isPriora)
	{
		if (playerCash >= BACK_DAMP_PRICE &&
			dampIndex >= 1 &&
			dampIndex <= 4) {
			
			playerCash -= BACK_DAMP_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			switch (dampIndex) {
				
				case 1:
					if (isPriora) {
						is75BackDampPrioraOpened = true;
						PlayerPrefs.SetInt("is75BackDampPrioraOpened", 1);
					} else {
						is75BackDampOpened = true;
						PlayerPrefs.SetInt("is75BackDampOpened", 1);
					}
					
					break;
					
				case 2:
					if (isPriora) {
						is50BackDampPrioraOpened = true;
						PlayerPrefs.SetInt("is50BackDampPrioraOpened", 1);
					} else {
						is50BackDampOpened = true;
						PlayerPrefs.SetInt("is50BackDampOpened", 1);
					}
					
					break;
					
				case 3:
					if (isPriora) {
						is25BackDampPrioraOpened = true;
						PlayerPrefs.SetInt("is25BackDampPrioraOpened", 1);
					} else {
						is25BackDampOpened = true;
						PlayerPrefs.SetInt("is25BackDampOpened", 1);
					}
					
					break;
					
				case 4:
					if (isPriora) {
						is0BackDampPrioraOpened = true;
						PlayerPrefs.SetInt("is0BackDampPrioraOpened", 1);
					} else {
						is0BackDampOpened = true;
						PlayerPrefs.SetInt("is0BackDampOpened", 1);
					}
					
					break;
			}
			
			if (isPriora) {
				pickedBackDampPriora = dampIndex;
				PlayerPrefs.SetInt("pickedBackDampPriora", pickedBackDampPriora);
			} else {
				pickedBackDamp = dampIndex;
				PlayerPrefs.SetInt("pickedBackDamp", pickedBackDamp);
			}
			
			PlayerPrefs.Save();
			
			AnalyticsDirector.Instance.BuyRearDamp(dampIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Writes the picked rear damper for the selected car and saves. No checks are made.
	/// </summary>
	public void PickBackDamp(int dampIndex, bool isPriora)
	{
		if (isPriora) {
			pickedBackDampPriora = dampIndex;
			PlayerPrefs.SetInt("pickedBackDampPriora", pickedBackDampPriora);
		} else {
			pickedBackDamp = dampIndex;
			PlayerPrefs.SetInt("pickedBackDamp", pickedBackDamp);
		}
		
		PlayerPrefs.Save();
	}
	
	public int GetPickedBackDamp(bool isPriora)
	{
		return isPriora ? pickedBackDampPriora : pickedBackDamp;
	}
	
	// Wheels
	public bool GetIsWheelsOpened(int wheelsIndex, bool isPriora)
	{
		// The 0-based index maps to wheel number index+1. For example, index 2 reads
		// isWheel3Opened, or isWheel3PrioraOpened when isPriora is true.
		switch (wheelsIndex) {
			case 0:
				return isPriora ? isWheel1PrioraOpened : isWheel1Opened;
			case 1:
				return isPriora ? isWheel2PrioraOpened : isWheel2Opened;
			case 2:
				return isPriora ? isWheel3PrioraOpened : isWheel3Opened;
			case 3:
				return isPriora ? isWheel4PrioraOpened : isWheel4Opened;
			case 4:
				return isPriora ? isWheel5PrioraOpened : isWheel5Opened;
		}
		
		return false;
	}
	
	/// <summary>
	/// Costs 1500 and accepts indices 1-4, which open wheels 2-5. Example: with cash 1600, index 1
	/// and isPriora true, cash becomes 100, isWheel2PrioraOpened becomes true and pickedWheelPriora
	/// becomes 1.
	/// </summary>
	public bool BuyWheels(int wheelsIndex, bool isPriora)
	{
		if (playerCash >= WHEEL_PRICE &&
			wheelsIndex >= 1 &&
			wheelsIndex <= 4) {
			
			playerCash -= WHEEL_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			// The case labels are indices and the flag names are wheel numbers, so each case opens
			// the wheel one above its label.
			switch (wheelsIndex) {
				
				case 1:
					if (isPriora) {
						isWheel2PrioraOpened = true;
						PlayerPrefs.SetInt("isWheel2PrioraOpened", 1);
					} else {
						isWheel2Opened = true;
						PlayerPrefs.SetInt("isWheel2Opened", 1);
					}
					break;
				case 2:
					if (isPriora) {
						isWheel3PrioraOpened = true;
						PlayerPrefs.SetInt("isWheel3PrioraOpened", 1);
					} else {
						isWheel3Opened = true;
						PlayerPrefs.SetInt("isWheel3Opened", 1);
					}
					break;
				case 3:
					if (isPriora) {
						isWheel4PrioraOpened = true;
						PlayerPrefs.SetInt("isWheel4PrioraOpened", 1);
					} else {
						isWheel4Opened = true;
						PlayerPrefs.SetInt("isWheel4Opened", 1);
					}
					break;
				case 4:
					if (isPriora) {
						isWheel5PrioraOpened = true;
						PlayerPrefs.SetInt("isWheel5PrioraOpened", 1);
					} else {
						isWheel5Opened = true;
						PlayerPrefs.SetInt("isWheel5Opened", 1);
					}
					break;
			}
			
			// The stored pick is the index, not the wheel number. GetPickedWheels and
			// GetIsWheelsOpened use the same 0-based scale.
			if (isPriora) {
				pickedWheelPriora = wheelsIndex;
				PlayerPrefs.SetInt("pickedWheelPriora", pickedWheelPriora);
			} else {
				pickedWheel = wheelsIndex;
				PlayerPrefs.SetInt("pickedWheel", pickedWheel);
			}
			
			PlayerPrefs.Save();
			
			AnalyticsDirector.Instance.BuyWheel(wheelsIndex);
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stores the picked wheel index for the selected car and saves at once.
	/// </summary>
	public void PickWheels(int wheelsIndex, bool isPriora)
	{
		if (isPriora) {
			pickedWheelPriora = wheelsIndex;
			PlayerPrefs.SetInt("pickedWheelPriora", pickedWheelPriora);
		} else {
			pickedWheel = wheelsIndex;
			PlayerPrefs.SetInt("pickedWheel", pickedWheel);
		}
		
		PlayerPrefs.Save();
	}
	
	public int GetPickedWheels(bool isPriora)
	{
		return isPriora ? pickedWheelPriora : pickedWheel;
	}
	
	// Cars specs
	public int GetCarSpeed(int carIndex)
	{
		// Car index 0 reads the shesterka fields and 1 the priora fields. Any other index returns
		// 0, which is not a valid level. The three getters below use the same mapping.
		switch (carIndex) {
			case 0:
				return shesterkaSpeed;
			case 1:
				return prioraSpeed;
		}
		
		return 0;
	}
	
	public int GetCarAccel(int carIndex)
	{
		switch (carIndex) {
			case 0:
				return shesterkaAccel;
			case 1:
				return prioraAccel;
		}
		
		return 0;
	}
	
	public int GetCarBreak(int carIndex)
	{
		switch (carIndex) {
			case 0:
				return shesterkaBreak;
			case 1:
				return prioraBreak;
		}
		
		return 0;
	}
	
	public int GetCarTraction(int carIndex)
	{
		switch (carIndex) {
			case 0:
				return shesterkaTraction;
			case 1:
				return prioraTraction;
			}
		
		return 0;
	}
	
	/// <summary>
	/// Returns the price of the next speed step. The current level chooses the tier: 10 gives tier
	/// 1 (50), 50 gives tier 5 (3000) and 90 gives tier 9 (12000). At 100, for a level off the
	/// 10-step grid or for an unknown car, no case matches and 0 is returned. BuyCarSpeedUpgrade
	/// refuses those same cases.
	/// </summary>
	public int GetCarUpgradeSpeedCurrentPrice(int carIndex)
	{
		switch (carIndex) {
			
			case 0:
				switch (shesterkaSpeed) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				// Leaving the inner switch without a match reaches the shared return 0 below.
				break;
				
			case 1:
				switch (prioraSpeed) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				break;
		}
		
		// 0 is the price reported when no further step exists or the car index is unknown.
		return 0;
	}
	
	/// <summary>
	/// Uses the same tier table as the speed price, applied to acceleration levels. Both cars share
	/// the PRIORA_UPGRADE_PRICE constants.
	/// </summary>
	public int GetCarUpgradeAccelCurrentPrice(int carIndex)
	{
		switch (carIndex) {
		
			case 0:
				switch (shesterkaAccel) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				break;
				
			case 1:
				switch (prioraAccel) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				break;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Same level-to-tier lookup for the Break stat of either car. It returns 0 at level 100.
	/// </summary>
	public int GetCarUpgradeBreakCurrentPrice(int carIndex)
	{
		switch (carIndex) {
			
			case 0:
				switch (shesterkaBreak) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				break;
				
			case 1:
				switch (prioraBreak) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				break;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Same lookup for traction. The result matches the amount BuyCarTractionUpgrade would charge
	/// at the current level.
	/// </summary>
	public int GetCarUpgradeTractionCurrentPrice(int carIndex)
	{
		switch (carIndex) {
			
			case 0:
				switch (shesterkaTraction) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				break;
				
			case 1:
				switch (prioraTraction) {
					case 10: return PRIORA_UPGRADE_PRICE_1;
					case 20: return PRIORA_UPGRADE_PRICE_2;
					case 30: return PRIORA_UPGRADE_PRICE_3;
					case 40: return PRIORA_UPGRADE_PRICE_4;
					case 50: return PRIORA_UPGRADE_PRICE_5;
					case 60: return PRIORA_UPGRADE_PRICE_6;
					case 70: return PRIORA_UPGRADE_PRICE_7;
					case 80: return PRIORA_UPGRADE_PRICE_8;
					case 90: return PRIORA_UPGRADE_PRICE_9;
				}
				break;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Charges the tier for the current level and raises that level by exactly 10, saving both.
	/// Example: with shesterkaSpeed at 30 and cash 1000, tier 3 costs 800, cash becomes 200, speed
	/// becomes 40 and the method returns true. With cash 700 it returns false and nothing changes.
	/// At 100 no case matches and nothing is charged.
	/// </summary>
	public bool BuyCarSpeedUpgrade(int carIndex)
	{
		switch (carIndex) {
			
			case 0:
				switch (shesterkaSpeed) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							// Raising the level by 10 moves it onto the next case label, so the
							// next call charges the next tier.
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							// One Save flushes the pending cash and level writes together.
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaSpeed += 10;
							PlayerPrefs.SetInt("shesterkaSpeed", shesterkaSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				// Reached only when the level matched no case, such as 100. Control then falls
				// through to the final return false.
				break;
				
			// Car index 1 goes through the same nine tiers and steps, using the priora fields and
			// keys.
			case 1:
				switch (prioraSpeed) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraSpeed += 10;
							PlayerPrefs.SetInt("prioraSpeed", prioraSpeed);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				break;
		}
		
		// An unknown car index also ends here, without any charge.
		return false;
	}
	
	/// <summary>
	/// Acceleration upgrades follow the speed pattern exactly: the current level chooses the tier,
	/// and success adds 10 and saves. Example: with prioraAccel at 10 and cash 60, the upgrade
	/// costs 50, leaves 10 and sets the level to 20.
	/// </summary>
	public bool BuyCarAccelUpgrade(int carIndex)
	{
		switch (carIndex) {
			
			case 0:
				switch (shesterkaAccel) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaAccel += 10;
							PlayerPrefs.SetInt("shesterkaAccel", shesterkaAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				break;
				
			case 1:
				switch (prioraAccel) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraAccel += 10;
							PlayerPrefs.SetInt("prioraAccel", prioraAccel);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				break;
		}
		
		return false;
	}
	
	/// <summary>
	/// Break upgrades follow the same tier table and steps. They return false at level 100, for an
	/// off-grid level or when cash is short.
	/// </summary>
	public bool BuyCarBreakUpgrade(int carIndex)
	{
		switch (carIndex) {
			
			case 0:
				switch (shesterkaBreak) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaBreak += 10;
							PlayerPrefs.SetInt("shesterkaBreak", shesterkaBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				break;
				
			case 1:
				switch (prioraBreak) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraBreak += 10;
							PlayerPrefs.SetInt("prioraBreak", prioraBreak);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				break;
		}
		
		return false;
	}
	
	/// <summary>
	/// Traction upgrades use the same pattern. Each successful call moves exactly one step, so a
	/// full run from 10 to 100 takes nine calls and costs 39200.
	/// </summary>
	public bool BuyCarTractionUpgrade(int carIndex)
	{
		switch (carIndex) {
			
			case 0:
				switch (shesterkaTraction) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							shesterkaTraction += 10;
							PlayerPrefs.SetInt("shesterkaTraction", shesterkaTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				break;
				
			case 1:
				switch (prioraTraction) {
					
					case 10:
						if (playerCash >= PRIORA_UPGRADE_PRICE_1) {
							playerCash -= PRIORA_UPGRADE_PRICE_1;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 20:
						if (playerCash >= PRIORA_UPGRADE_PRICE_2) {
							playerCash -= PRIORA_UPGRADE_PRICE_2;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 30:
						if (playerCash >= PRIORA_UPGRADE_PRICE_3) {
							playerCash -= PRIORA_UPGRADE_PRICE_3;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 40:
						if (playerCash >= PRIORA_UPGRADE_PRICE_4) {
							playerCash -= PRIORA_UPGRADE_PRICE_4;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 50:
						if (playerCash >= PRIORA_UPGRADE_PRICE_5) {
							playerCash -= PRIORA_UPGRADE_PRICE_5;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 60:
						if (playerCash >= PRIORA_UPGRADE_PRICE_6) {
							playerCash -= PRIORA_UPGRADE_PRICE_6;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 70:
						if (playerCash >= PRIORA_UPGRADE_PRICE_7) {
							playerCash -= PRIORA_UPGRADE_PRICE_7;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 80:
						if (playerCash >= PRIORA_UPGRADE_PRICE_8) {
							playerCash -= PRIORA_UPGRADE_PRICE_8;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
						
					case 90:
						if (playerCash >= PRIORA_UPGRADE_PRICE_9) {
							playerCash -= PRIORA_UPGRADE_PRICE_9;
							PlayerPrefs.SetInt("playerCash", playerCash);
							
							prioraTraction += 10;
							PlayerPrefs.SetInt("prioraTraction", prioraTraction);
							
							PlayerPrefs.Save();
							return true;
						}
						return false;
				}
				break;
			
		}
		
		return false;
	}
	
	// Racing missions
	// Time
	public bool GetIsTimeRacingMissionOpened(int missionIndex)
	{
		// Takes a zero-based index: 0 is mission 1, which is always opened, and 4 is mission 5.
		// Any other index returns false.
		switch (missionIndex) {
			case 0:
				return isTimeRacingMission1Opened;
			case 1:
				return isTimeRacingMission2Opened;
			case 2:
				return isTimeRacingMission3Opened;
			case 3:
				return isTimeRacingMission4Opened;
			case 4:
				return isTimeRacingMission5Opened;
		}
		
		return false;
	}
	
	public bool GetIsRadarRacingMissionOpened(int missionIndex)
	{
		// Same layout as the time series, five radar missions at indices 0-4.
		switch (missionIndex) {
			case 0:
				return isRadarRacingMission1Opened;
			case 1:
				return isRadarRacingMission2Opened;
			case 2:
				return isRadarRacingMission3Opened;
			case 3:
				return isRadarRacingMission4Opened;
			case 4:
				return isRadarRacingMission5Opened;
		}
		
		return false;
	}
	
	// Trial
	public bool GetIsTrialRacingMissionOpened(int missionIndex)
	{
		// Six trial missions at indices 0-5. Index 6 and above read as locked.
		switch (missionIndex) {
			case 0:
				return isTrialRacingMission1Opened;
			case 1:
				return isTrialRacingMission2Opened;
			case 2:
				return isTrialRacingMission3Opened;
			case 3:
				return isTrialRacingMission4Opened;
			case 4:
				return isTrialRacingMission5Opened;
			case 5:
				return isTrialRacingMission6Opened;
		}
		
		return false;
	}
	
	public bool GetIsFreeRideMissionOpened()
	{
		return isFreeRideMissionOpened;
	}

	/// <summary>
	/// Returns the unlock price for indices 1-4, which are missions 2-5. Index 0, whose mission
	/// starts opened, and any other index return 0. Example: index 2 gives 2400.
	/// </summary>
	public int GetTimeRacingMissionOpenPrice(int missionIndex)
	{
		switch (missionIndex) {
			case 1:
				return TIME_RACING_MISSION_2_OPEN_PRICE;
			case 2:
				return TIME_RACING_MISSION_3_OPEN_PRICE;
			case 3:
				return TIME_RACING_MISSION_4_OPEN_PRICE;
			case 4:
				return TIME_RACING_MISSION_5_OPEN_PRICE;
		}
		
		// The 0 result covers both "already free" and "no such mission". Use
		// GetIsTimeRacingMissionOpened to tell them apart.
		return 0;
	}
	
	/// <summary>
	/// Radar prices use the same index-to-price scale as the time series.
	/// </summary>
	public int GetRadarRacingMissionOpenPrice(int missionIndex)
	{
		switch (missionIndex) {
			case 1:
				return RADAR_RACING_MISSION_2_OPEN_PRICE;
			case 2:
				return RADAR_RACING_MISSION_3_OPEN_PRICE;
			case 3:
				return RADAR_RACING_MISSION_4_OPEN_PRICE;
			case 4:
				return RADAR_RACING_MISSION_5_OPEN_PRICE;
		}
		
		return 0;
	}
	
	/// <summary>
	/// The trial price lookup accepts index 5 as well, which returns 15000 for mission 6.
	/// </summary>
	public int GetTrialRacingMissionOpenPrice(int missionIndex)
	{
		switch (missionIndex) {
			case 1:
				return TRIAL_RACING_MISSION_2_OPEN_PRICE;
			case 2:
				return TRIAL_RACING_MISSION_3_OPEN_PRICE;
			case 3:
				return TRIAL_RACING_MISSION_4_OPEN_PRICE;
			case 4:
				return TRIAL_RACING_MISSION_5_OPEN_PRICE;
			case 5:
				return TRIAL_RACING_MISSION_6_OPEN_PRICE;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Adds the amount as given and saves immediately. The amount is not checked, so a negative
	/// value lowers the balance.
	/// </summary>
	public void RewardPlayerWithCash(int howManyCash)
	{
		playerCash += howManyCash;
		PlayerPrefs.SetInt("playerCash", playerCash);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Indices match GetTimeRacingMissionOpenPrice: 1-4 charge the price and open missions 2-5.
	/// Example: index 3 with cash 6000 leaves 1000 and sets isTimeRacingMission4Opened. Index 0 and
	/// out-of-range indices return false without charging. Unlike part purchases, mission purchases
	/// make no analytics call.
	/// </summary>
	public bool BuyTimeRacingMission(int missionIndex)
	{
		switch (missionIndex) {
			case 1:
				if (playerCash >= TIME_RACING_MISSION_2_OPEN_PRICE) {
					playerCash -= TIME_RACING_MISSION_2_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTimeRacingMission2Opened = true;
					PlayerPrefs.SetInt("isTimeRacingMission2Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 2:
				if (playerCash >= TIME_RACING_MISSION_3_OPEN_PRICE) {
					playerCash -= TIME_RACING_MISSION_3_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTimeRacingMission3Opened = true;
					PlayerPrefs.SetInt("isTimeRacingMission3Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 3:
				if (playerCash >= TIME_RACING_MISSION_4_OPEN_PRICE) {
					playerCash -= TIME_RACING_MISSION_4_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTimeRacingMission4Opened = true;
					PlayerPrefs.SetInt("isTimeRacingMission4Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 4:
				if (playerCash >= TIME_RACING_MISSION_5_OPEN_PRICE) {
					playerCash -= TIME_RACING_MISSION_5_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTimeRacingMission5Opened = true;
					PlayerPrefs.SetInt("isTimeRacingMission5Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
		}
		// Reached only for an index that has no case, so no cash moves.
		return false;
	}
	
	/// <summary>
	/// Follows BuyTimeRacingMission with the radar prices and flags. Each success writes cash and
	/// flag and saves once.
	/// </summary>
	public bool BuyRadarRacingMission(int missionIndex)
	{
		switch (missionIndex) {
			case 1:
				if (playerCash >= RADAR_RACING_MISSION_2_OPEN_PRICE) {
					playerCash -= RADAR_RACING_MISSION_2_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isRadarRacingMission2Opened = true;
					PlayerPrefs.SetInt("isRadarRacingMission2Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 2:
				if (playerCash >= RADAR_RACING_MISSION_3_OPEN_PRICE) {
					playerCash -= RADAR_RACING_MISSION_3_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isRadarRacingMission3Opened = true;
					PlayerPrefs.SetInt("isRadarRacingMission3Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 3:
				if (playerCash >= RADAR_RACING_MISSION_4_OPEN_PRICE) {
					playerCash -= RADAR_RACING_MISSION_4_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isRadarRacingMission4Opened = true;
					PlayerPrefs.SetInt("isRadarRacingMission4Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 4:
				if (playerCash >= RADAR_RACING_MISSION_5_OPEN_PRICE) {
					playerCash -= RADAR_RACING_MISSION_5_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isRadarRacingMission5Opened = true;
					PlayerPrefs.SetInt("isRadarRacingMission5Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
		}
		return false;
	}
	
	/// <summary>
	/// Accepts indices 1-5. Example: index 5 with cash 20000 leaves 5000 and opens trial mission 6.
	/// </summary>
	public bool BuyTrialRacingMission(int missionIndex)
	{
		switch (missionIndex) {
			case 1:
				if (playerCash >= TRIAL_RACING_MISSION_2_OPEN_PRICE) {
					playerCash -= TRIAL_RACING_MISSION_2_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTrialRacingMission2Opened = true;
					PlayerPrefs.SetInt("isTrialRacingMission2Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 2:
				if (playerCash >= TRIAL_RACING_MISSION_3_OPEN_PRICE) {
					playerCash -= TRIAL_RACING_MISSION_3_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTrialRacingMission3Opened = true;
					PlayerPrefs.SetInt("isTrialRacingMission3Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 3:
				if (playerCash >= TRIAL_RACING_MISSION_4_OPEN_PRICE) {
					playerCash -= TRIAL_RACING_MISSION_4_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTrialRacingMission4Opened = true;
					PlayerPrefs.SetInt("isTrialRacingMission4Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 4:
				if (playerCash >= TRIAL_RACING_MISSION_5_OPEN_PRICE) {
					playerCash -= TRIAL_RACING_MISSION_5_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTrialRacingMission5Opened = true;
					PlayerPrefs.SetInt("isTrialRacingMission5Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
			case 5:
				if (playerCash >= TRIAL_RACING_MISSION_6_OPEN_PRICE) {
					playerCash -= TRIAL_RACING_MISSION_6_OPEN_PRICE;
					PlayerPrefs.SetInt("playerCash", playerCash);
					
					isTrialRacingMission6Opened = true;
					PlayerPrefs.SetInt("isTrialRacingMission6Opened", 1);
					
					PlayerPrefs.Save();
					
					return true;
				}
				return false;
		}
		return false;
	}
	
	/// <summary>
	/// Opens the plain free ride mission with no cash check or charge, and saves at once.
	/// </summary>
	public void OpenFreeRideMission()
	{
		isFreeRideMissionOpened = true;
		PlayerPrefs.SetInt("isFreeRideMissionOpened", 1);
		PlayerPrefs.Save();
	}
	
	// Free Ride
	public bool GetIsFreeRidePromzonaMissionOpened()
	{
		return isFreeRidePromzonaMissionOpened;
	}
	
	/// <summary>
	/// Costs 2990. The flag opens and is saved only when the balance covers the price; otherwise
	/// the method returns false and nothing changes.
	/// </summary>
	public bool BuyFreeRidePromzonaMission()
	{
		if (playerCash >= FREE_RIDE_PROMZONA_OPEN_PRICE) {
			playerCash -= FREE_RIDE_PROMZONA_OPEN_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			isFreeRidePromzonaMissionOpened = true;
			PlayerPrefs.SetInt("isFreeRidePromzonaMissionOpened", 1);
			
			PlayerPrefs.Save();
			
			return true;
		}
		
		return false;
	}
	
	public bool GetIsFreeRideSkateparkMissionOpened()
	{
		return isFreeRideSkateparkMissionOpened;
	}
	
	/// <summary>
	/// Costs 1990 and follows the same steps as the promzona purchase.
	/// </summary>
	public bool BuyFreeRideSkateparkMission()
	{
		if (playerCash >= FREE_RIDE_SKATEPARK_OPEN_PRICE) {
			playerCash -= FREE_RIDE_SKATEPARK_OPEN_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			isFreeRideSkateparkMissionOpened = true;
			PlayerPrefs.SetInt("isFreeRideSkateparkMissionOpened", 1);
			
			PlayerPrefs.Save();
			
			return true;
		}
		
		return false;
	}
	
	public int GetPrioraPrice()
	{
		return PRIORA_PRICE;
	}
	
	/// <summary>
	/// Opens car index 1 for 5990. Its stats and part sets already hold defaults from
	/// initPersistentData, so only the flag and cash change here. Example: cash 6000 leaves 10.
	/// </summary>
	public bool BuyPriora()
	{
		if (playerCash >= PRIORA_PRICE) {
			playerCash -= PRIORA_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			isPrioraOpened = true;
			PlayerPrefs.SetInt("isPrioraOpened", 1);
			
			PlayerPrefs.Save();
			
			return true;
		}
		
		return false;
	}
	
	public bool GetNoAds()
	{
		return noAds;
	}
	
	/// <summary>
	/// Charges NO_ADS_PRICE in in-game cash, then sets and saves noAds. The analytics report comes
	/// after the Save.
	/// </summary>
	public bool BuyNoAdsForCash()
	{
		if (playerCash >= NO_ADS_PRICE) {
			playerCash -= NO_ADS_PRICE;
			PlayerPrefs.SetInt("playerCash", playerCash);
			
			noAds = true;
			PlayerPrefs.SetInt("noAds", 1);
			
			PlayerPrefs.Save();
			
			// This path is reported as a virtual-cash removal. The IAP handler reports the
			// real-money path separately.
			AnalyticsDirector.Instance.RemoveAdsForVirtualCash();
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Hands the purchase to IAPDirector with product index 0. This method does not set noAds
	/// itself; the flag changes in RewardedForIAP, which Awake attaches to IAPDirector.Rewarded.
	/// </summary>
	public void RemoveAdsForRealMoney()
	{
		IAPDirector.Instance.BuyConsumable(0);
	}
	
	/// <summary>
	/// Sets and saves noAds without a charge or an analytics call.
	/// </summary>
	public void RemoveAdsForFree()
	{
		noAds = true;
		PlayerPrefs.SetInt("noAds", 1);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Handler for IAPDirector.Rewarded. It sets and saves noAds, then reports a real-money removal
	/// to analytics.
	/// </summary>
	private void RewardedForIAP(int howMuchCash)
	{
		noAds = true;
		PlayerPrefs.SetInt("noAds", 1);
		
		PlayerPrefs.Save();
		
		AnalyticsDirector.Instance.RemoveAdsForRealCash();
	}
	
	// Use this for initialization
	void Start () {
		// DontDestroyOnLoad keeps this component's object alive through scene loads, so the same
		// Instance and loaded fields remain in use across scenes.
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// Unity calls Awake before Start, so Instance and the loaded data are ready when Start methods
	/// in the same scene run.
	/// </summary>
	void Awake ()
	{
		// Instance is assigned before the load, so it already refers to this component while
		// initPersistentData runs.
		Instance = this;
		
		// Reads every key and seeds defaults, including the one-time first-run cash, before any
		// getter is likely to be called.
		this.initPersistentData();
		
		// Attaches this instance's handler to the static Rewarded event, which is the path by
		// which a real-money ad removal reaches noAds.
		IAPDirector.Rewarded += RewardedForIAP;
    }
}
