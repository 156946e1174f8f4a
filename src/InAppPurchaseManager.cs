/*
 * Keeps one manager across scenes and wires PlatformEvent's billing events to
 * AndroidInAppPurchase. Start subscribes one handler per product, each buying a fixed SKU, plus
 * handlers for restore and mission purchases. It then raises initInAppPurchase, so the store is
 * set up through its own listener.
 */
using UnityEngine;

/// <summary>
/// Hands the billing requests raised on PlatformEvent to AndroidInAppPurchase.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
    public static InAppPurchaseManager Instance
    {
        get;
        set;
    }

    private void Awake()
    {
        // A copy brought by a later scene load is destroyed, so the listeners below are added only
        // once.
        if (Instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void Start()
    {
        PlatformEvent platformEvent = Singleton<PlatformEvent>.Instance;
        // Init is added directly rather than through a lambda, so the invoke at the end of Start
        // calls it as is.
        platformEvent.initInAppPurchase.AddListener(AndroidInAppPurchase.Instance.Init);
        platformEvent.restoreInAppPurchase.AddListener(Restore);
        platformEvent.buyRemoveAds.AddListener(() => Purchase(AndroidInAppPurchase.REMOVE_ADS));
        platformEvent.buyAll.AddListener(() => Purchase(AndroidInAppPurchase.ALL));
        platformEvent.buyWeaponGravityField.AddListener(() => Purchase(AndroidInAppPurchase.WEAPON_1));
        platformEvent.buyTower8.AddListener(() => Purchase(AndroidInAppPurchase.TOWER_8));
        platformEvent.buyTower9.AddListener(() => Purchase(AndroidInAppPurchase.TOWER_9));
        platformEvent.buyTower10.AddListener(() => Purchase(AndroidInAppPurchase.TOWER_10));
        platformEvent.buyTower11.AddListener(() => Purchase(AndroidInAppPurchase.TOWER_11));
        platformEvent.buyTower12.AddListener(() => Purchase(AndroidInAppPurchase.TOWER_12));
        platformEvent.buyTower13.AddListener(() => Purchase(AndroidInAppPurchase.TOWER_13));
        platformEvent.buyMission.AddListener(BuyMission);
        // Raised only after every listener is added, so Init already hears it.
        platformEvent.initInAppPurchase.Invoke();
    }

    private void Purchase(string sku)
    {
        AndroidInAppPurchase.Instance.Purchase(sku);
    }

    private void Restore()
    {
        // Refreshes the store data, then sends a menu-button analytics event for the restore
        // click.
        AndroidInAppPurchase.Instance.UpdateStoreData(false);
        Singleton<PlatformEvent>.Instance.analyticCataloryName = KeyAnalytics.CATA_MENU_BUTTON;
        Singleton<PlatformEvent>.Instance.analyticActionName = KeyAnalytics.ACTI_CLICK_BUTTON;
        Singleton<PlatformEvent>.Instance.analyticLabelName = KeyAnalytics.LABE_RESTORE_BUTTON;
        Singleton<PlatformEvent>.Instance.analyticEvent.Invoke();
    }

    /// <summary>
    /// Only the areas starting at missions 11, 14 and 17 are sold.
    /// </summary>
    private void BuyMission()
    {
        // Only ids 10, 13 and 16 start a purchase, and any other id does nothing; e.g. misionId 13
        // buys the MISSION14 product.
        switch (Singleton<PlatformEvent>.Instance.misionId)
        {
            case 10:
                Purchase(AndroidInAppPurchase.MISSION11);
                break;
            case 13:
                Purchase(AndroidInAppPurchase.MISSION14);
                break;
            case 16:
                Purchase(AndroidInAppPurchase.MISSION17);
                break;
        }
    }
}
