using UnityEngine;

public class PersistentPricesData : MonoBehaviour {

	//prices for cars and colors
	public const int COLOR_PRICE = 350;
	public const int RAM_PRICE = 0;
	public const int JEEP_PRICE = 500;
	public const int CHARGER_PRICE = 1500;
	public const int SUPRA_PRICE = 3000;
	public const int SKYLINE_PRICE = 6000;
	public const int NISSAN350Z_PRICE = 10000;
	public const int ZR1_PRICE = 20000;
	public const int TANK_PRICE = 50000;

	//where is to prices for in-app purchases (in cash)
	public const int FIRST_SHOP_ITEM_CASH = 2000;
	public const int SECOND_SHOP_ITEM_CASH = 20000;
	public const int THIRD_SHOP_ITEM_CASH = 50000;


	//returns price of the car by real index - same as in "PersistentPlayerData"
	public static int GetCarPriceByIndex(int index) {
		switch (index) {
		case 0: return RAM_PRICE;
		case 1: return JEEP_PRICE;
		case 2: return CHARGER_PRICE;
		case 3: return SUPRA_PRICE;
		case 4: return SKYLINE_PRICE;
		case 5: return NISSAN350Z_PRICE;
		case 6: return ZR1_PRICE;
		case 7: return TANK_PRICE;
		}

		return 0;
	}

	//returns name of the car by real index
	public static string GetCarNameByIndex(int index) {
		switch (index) {
			case 0: return "Ram";
			case 1: return "Jeep";
			case 2: return "Charger";
			case 3: return "Supra";
			case 4: return "Skyline";
			case 5: return "Nissan350Z";
			case 6: return "ZR1";
			case 7: return "Tank";
		}
		
		return "Fuck You";
	}
}
