/*
 * Keeps the player's cash, which of eight cars and nine colors are unlocked, and an ad-removal
 * flag, mirroring each in PlayerPrefs under a key named after its field. The first component to
 * wake becomes the shared Instance and loads the stored values once. Purchases and rewards then
 * change the fields, write the changed keys and call Save each time. Real-money purchases start
 * through IAPDirector, and the granted cash comes back through its Rewarded event into
 * RewardedForIAP. Car and color indexes match the ones PersistentPricesData uses for prices.
 */
using UnityEngine;

public class PersistentPlayerData : MonoBehaviour {

	/*
	 * 0: Ram
	 * 1: Jeep
	 * 2: Charger
	 * 3: Supra
	 * 4: Skyline
	 * 5: 350Z
	 * 6: ZR1
	 * 7: Tank
	 */
	//booleans per available cars
	private bool isRamOpened = true;
	/// <summary>
	/// Every car flag except Ram starts false and is overwritten from PlayerPrefs in
	/// initPersistentData. Ram is never loaded, so it stays opened.
	/// </summary>
	private bool isJeepOpened;
	private bool isChargerOpened;
	private bool isSupraOpened;
	private bool isSkylineOpened;
	private bool isNissan350ZOpened;
	private bool isZR1Opened;
	private bool isTankOpened;
	
	/* 
	 * 0: White
	 * 1: Black
	 * 2: Pink
	 * 3: Blue
	 * 4: Green
	 * 5: Red
	 * 6: Dark Blue
	 * 7: Yellow
	 * 8: Orange
	 */
	//booleans per available colors
	private bool isWhiteColorOpened = true;
	/// <summary>
	/// As with Ram, White is never read from PlayerPrefs and keeps its initial true.
	/// </summary>
	private bool isBlackColorOpened;
	private bool isPinkColorOpened;
	private bool isBlueColorOpened;
	private bool isGreenColorOpened;
	private bool isRedColorOpened;
	private bool isDarkBlueColorOpened;
	private bool isYellowColorOpened;
	private bool isOrangeColorOpened;
	
	//stat how much cash player have
	private int playerCash;

	/// <summary>
	/// Loaded from the noAds key at startup. RewardedForIAP writes only the key, so this field
	/// takes the new value on the next load.
	/// </summary>
	private bool noAds;

	//singleton instance
	private static PersistentPlayerData instance;

	void Awake() {
		// Only the first instance is stored and loads saved data, while the event subscription
		// below runs for every instance that wakes.
		if (instance == null) {
			instance = this;

			instance.initPersistentData();
		}

		// Cash granted by a completed store purchase reaches the player through this handler.
		IAPDirector.Rewarded += RewardedForIAP;
	}


	public static PersistentPlayerData Instance {
		get {
			return instance;
		}
	}

	//check if this car opened by index
	public bool GetCarIsOpenedByIndex(int index) {
		// Indexes outside 0 to 7 fall through to false.
		switch (index) {
		case 0: return isRamOpened;
		case 1: return isJeepOpened;
		case 2: return isChargerOpened;
		case 3: return isSupraOpened;
		case 4: return isSkylineOpened;
		case 5: return isNissan350ZOpened;
		case 6: return isZR1Opened;
		case 7: return isTankOpened;
		}

		return false;
	}

	//return how much cash player have
	public int GetPlayerCash {
		get {
			return playerCash;
		}
	}

	//check if this color opened by index
	public bool GetCarColorIsOpenedByIndex(int index) {
		switch (index) {
		case 0: return isWhiteColorOpened;
		case 1: return isBlackColorOpened;
		case 2: return isPinkColorOpened;
		case 3: return isBlueColorOpened;
		case 4: return isGreenColorOpened;
		case 5: return isRedColorOpened;
		case 6: return isDarkBlueColorOpened;
		case 7: return isYellowColorOpened;
		case 8: return isOrangeColorOpened;
		}

		return false;
	}

	public bool GetNoAds {
		get {
			// Reads through the static Instance rather than this object, so any copy reports the
			// singleton's flag.
			return Instance.noAds;
		}
	}

	//check if possible to buing car and buy it
	public bool buyCar(int carIndex) {
		// Each case needs the car still locked and enough cash. For example, with 2000 cash,
		// buying index 2 (price 1500) leaves 500 and returns true, and a second call returns false
		// because the car is now opened. Index 0 always returns false since Ram starts opened.
		// Cash and flag are both written before a single Save.
		switch (carIndex) {
		case 0: {
				if (!isRamOpened && (playerCash >= PersistentPricesData.RAM_PRICE)) {
					playerCash -= PersistentPricesData.RAM_PRICE;
					isRamOpened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isRamOpened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		case 1: {
				if (!isJeepOpened && (playerCash >= PersistentPricesData.JEEP_PRICE)) {
					playerCash -= PersistentPricesData.JEEP_PRICE;
					isJeepOpened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isJeepOpened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		case 2: {
				if (!isChargerOpened && (playerCash >= PersistentPricesData.CHARGER_PRICE)) {
					playerCash -= PersistentPricesData.CHARGER_PRICE;
					isChargerOpened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isChargerOpened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		case 3: {
				if (!isSupraOpened && (playerCash >= PersistentPricesData.SUPRA_PRICE)) {
					playerCash -= PersistentPricesData.SUPRA_PRICE;
					isSupraOpened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isSupraOpened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		case 4: {
				if (!isSkylineOpened && (playerCash >= PersistentPricesData.SKYLINE_PRICE)) {
					playerCash -= PersistentPricesData.SKYLINE_PRICE;
					isSkylineOpened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isSkylineOpened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		case 5: {
				if (!isNissan350ZOpened && (playerCash >= PersistentPricesData.NISSAN350Z_PRICE)) {
					playerCash -= PersistentPricesData.NISSAN350Z_PRICE;
					isNissan350ZOpened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isNissan350ZOpened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		case 6: {
				if (!isZR1Opened && (playerCash >= PersistentPricesData.ZR1_PRICE)) {
					playerCash -= PersistentPricesData.ZR1_PRICE;
					isZR1Opened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isZR1Opened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		case 7: {
				if (!isTankOpened && (playerCash >= PersistentPricesData.TANK_PRICE)) {
					playerCash -= PersistentPricesData.TANK_PRICE;
					isTankOpened = true;
					PlayerPrefs.SetInt("playerCash", playerCash);
					PlayerPrefs.SetInt("isTankOpened", 1);
					PlayerPrefs.Save();
					return true;
				}
				return false;
			}
		}

		return false;
	}

	//check if possible to buy car color and buy it
	public bool buyColor(int colorIndex) {
		//enough cash for a color?
		if (playerCash >= PersistentPricesData.COLOR_PRICE) {
			// The cash check runs before the index is looked at. With 400 cash, any locked color
			// costs 350 and leaves 50, while an unknown index or an already owned color returns
			// false without spending.
			switch (colorIndex) {
			case 0: {
					if (!isWhiteColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isWhiteColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isWhiteColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 1: {
					if (!isBlackColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isBlackColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isBlackColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 2: {
					if (!isPinkColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isPinkColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isPinkColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 3: {
					if (!isBlueColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isBlueColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isBlueColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 4: {
					if (!isGreenColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isGreenColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isGreenColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 5: {
					if (!isRedColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isRedColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isRedColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 6: {
					if (!isDarkBlueColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isDarkBlueColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isDarkBlueColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 7: {
					if (!isYellowColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isYellowColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isYellowColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			case 8: {
					if (!isOrangeColorOpened) {
						playerCash -= PersistentPricesData.COLOR_PRICE;
						isOrangeColorOpened = true;
						PlayerPrefs.SetInt("playerCash", playerCash);
						PlayerPrefs.SetInt("isOrangeColorOpened", 1);
						PlayerPrefs.Save();
						return true;
					}
					return false;
				}
			}
		}

		//if not enough cash
		return false;
	}

	//server - connecting for purshase premium money
	public void buyRealCash(int itemIndex) {
		// Only starts the purchase. Cash is added later, when IAPDirector raises Rewarded and
		// RewardedForIAP runs.
		IAPDirector.Instance.BuyConsumable(itemIndex);
	}

	//adding money for watched unskippable ad
	public void RewardPlayerWithUnskippableAd() {
		// Each reward is saved at once, so it survives the app closing before any other write.
		playerCash += 150;

		PlayerPrefs.SetInt("playerCash", playerCash);

		PlayerPrefs.Save();
	}

	//adding money for press collect bonus button
	public void RewardPlayerForCollectingBonus() {
		playerCash += 150;
		
		PlayerPrefs.SetInt("playerCash", playerCash);
		
		PlayerPrefs.Save();	
	}

	//adding money for collecting all bonuses
	public void RewardPlayerForCollectingAllBonuses() {
		// Worth 500, against 150 for a single collected bonus, and persisted the same way.
		playerCash += 500;
		
		PlayerPrefs.SetInt("playerCash", playerCash);
		
		PlayerPrefs.Save();	
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run cash is 0 and every stored
	/// flag reads false. Only values stored as exactly 1 count as opened.
	/// </summary>
	void initPersistentData() {
		//if this not first time start the game - return all values to last state
		playerCash = PlayerPrefs.GetInt("playerCash");

		isJeepOpened = (PlayerPrefs.GetInt("isJeepOpened") == 1);
		isChargerOpened = (PlayerPrefs.GetInt("isChargerOpened") == 1);
		isSupraOpened = (PlayerPrefs.GetInt("isSupraOpened") == 1);
		isSkylineOpened = (PlayerPrefs.GetInt("isSkylineOpened") == 1);
		isNissan350ZOpened = (PlayerPrefs.GetInt("isNissan350ZOpened") == 1);
		isZR1Opened = (PlayerPrefs.GetInt("isZR1Opened") == 1);
		isTankOpened = (PlayerPrefs.GetInt("isTankOpened") == 1);

		isBlackColorOpened = (PlayerPrefs.GetInt("isBlackColorOpened") == 1);
		isPinkColorOpened = (PlayerPrefs.GetInt("isPinkColorOpened") == 1);
		isBlueColorOpened = (PlayerPrefs.GetInt("isBlueColorOpened") == 1);
		isGreenColorOpened = (PlayerPrefs.GetInt("isGreenColorOpened") == 1);
		isRedColorOpened = (PlayerPrefs.GetInt("isRedColorOpened") == 1);
		isDarkBlueColorOpened = (PlayerPrefs.GetInt("isDarkBlueColorOpened") == 1);
		isYellowColorOpened = (PlayerPrefs.GetInt("isYellowColorOpened") == 1);
		isOrangeColorOpened = (PlayerPrefs.GetInt("isOrangeColorOpened") == 1);

		noAds = (PlayerPrefs.GetInt("noAds") == 1);
	}

	void RewardedForIAP(int howMuchCash) {
		// Adds the purchased amount and saves it. Of the store amounts 2000, 20000 and 50000, only
		// the last two reach the threshold below and set the noAds key.
		playerCash += howMuchCash;
		PlayerPrefs.SetInt("playerCash", playerCash);

		if (howMuchCash >= PersistentPricesData.SECOND_SHOP_ITEM_CASH) {
			PlayerPrefs.SetInt("noAds", 1);
		}

		PlayerPrefs.Save();
	}

}
