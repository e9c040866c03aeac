/*
 * Sells the shop's cash items for real money. BuyConsumable asks the store's billing for item 0, 1
 * or 2 and, when the purchase is paid, raises Rewarded with that item's cash. Kept across scene
 * loads.
 */
using UnityEngine;

public class IAPDirector : MonoBehaviour {
    public static IAPDirector Instance { get; private set; }

    public static event System.Action<int> Rewarded;

    private static readonly int[] itemCash = {
        PersistentPricesData.FIRST_SHOP_ITEM_CASH,
        PersistentPricesData.SECOND_SHOP_ITEM_CASH,
        PersistentPricesData.THIRD_SHOP_ITEM_CASH
    };

    void Awake() {
        Instance = this;
        DontDestroyOnLoad(this);
    }

    public void BuyConsumable(int itemIndex) {
        int howMuchCash = itemCash[itemIndex];
        if (Store.Billing.Purchase("cash_" + howMuchCash) && Rewarded != null) {
            Rewarded(howMuchCash);
        }
    }
}
