/*
 * Registers the game's in-app products with the Android billing client and grants their content.
 * Init adds every product, subscribes to billing events and connects. A successful setup triggers
 * a product-details request, and its success marks the store initialized and runs a silent
 * restore. New purchases are granted in OnProcessingPurchasedProduct and owned ones are re-granted
 * in UpdateStoreData. Both paths also block ads for every product they handle, and the grant
 * helpers reload the shop popup only for live purchases.
 */
using UnityEngine;

public class AndroidInAppPurchase
{
    /// <summary>
    /// Product IDs: each is registered in Init, matched in the purchase switch and checked in
    /// UpdateStoreData, so a new product needs an entry in all three places.
    /// </summary>
    public const string TOWER_8 = "com.pelvetro.zone.towerdefense.td2.tower8";
    public const string TOWER_9 = "com.pelvetro.zone.towerdefense.td2.tower9";
    public const string TOWER_10 = "com.pelvetro.zone.towerdefense.td2.tower10";
    public const string TOWER_11 = "com.pelvetro.zone.towerdefense.td2.tower11";
    public const string TOWER_12 = "com.pelvetro.zone.towerdefense.td2.tower12";
    public const string TOWER_13 = "com.pelvetro.zone.towerdefense.td2.tower13";
    public const string REMOVE_ADS = "com.pelvetro.zone.towerdefense.td2.removeads";
    public const string WEAPON_1 = "com.pelvetro.zone.towerdefense.td2.weapon1";
    public const string ALL = "com.pelvetro.zone.towerdefense.td2.all";

    /// <summary>
    /// Mission products map to the world map area one below their number, e.g. MISSION14 unlocks
    /// area 13.
    /// </summary>
    public const string MISSION11 = "com.pelvetro.zone.towerdefense.td2.mission11";
    public const string MISSION14 = "com.pelvetro.zone.towerdefense.td2.mission14";
    public const string MISSION17 = "com.pelvetro.zone.towerdefense.td2.mission17";

    /// <summary>
    /// Created on first access to Instance; this is a plain class, not a component, so it has no
    /// scene lifetime.
    /// </summary>
    private static AndroidInAppPurchase instance;
    public static AndroidInAppPurchase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AndroidInAppPurchase();
            }
            return instance;
        }
    }

    /// <summary>
    /// Static guard so registration, subscription and Connect run once. UpdateStoreData calls Init
    /// whenever the store is not ready, and subscribing again would run each handler twice per
    /// billing callback.
    /// </summary>
    static bool ListnersAdded = false;

    /// <summary>
    /// Becomes true only after product details load; until then UpdateStoreData reads no inventory.
    /// </summary>
    private static bool _isInited = false;

    public void Init()
    {
        if (ListnersAdded)
        {
            return;
        }

        AndroidInAppPurchaseManager.Client.AddProduct(REMOVE_ADS);
        AndroidInAppPurchaseManager.Client.AddProduct(TOWER_8);
        AndroidInAppPurchaseManager.Client.AddProduct(TOWER_9);
        AndroidInAppPurchaseManager.Client.AddProduct(TOWER_10);
        AndroidInAppPurchaseManager.Client.AddProduct(TOWER_11);
        AndroidInAppPurchaseManager.Client.AddProduct(TOWER_12);
        AndroidInAppPurchaseManager.Client.AddProduct(TOWER_13);
        AndroidInAppPurchaseManager.Client.AddProduct(WEAPON_1);
        AndroidInAppPurchaseManager.Client.AddProduct(ALL);
        AndroidInAppPurchaseManager.Client.AddProduct(MISSION11);
        AndroidInAppPurchaseManager.Client.AddProduct(MISSION14);
        AndroidInAppPurchaseManager.Client.AddProduct(MISSION17);

        // Handlers are attached before Connect so the setup callback already has a listener when
        // it fires.
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

        AndroidInAppPurchaseManager.Client.Connect("YOUR_BASE64_LICENSE_KEY");

        ListnersAdded = true;
    }

    /// <summary>
    /// Only starts the flow; content is granted later in OnProductPurchased when the client reports
    /// success.
    /// </summary>
    public void Purchase(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Purchase(SKU);
    }

    public void Consume(string SKU)
    {
        AndroidInAppPurchaseManager.Client.Consume(SKU);
    }

    public bool IsInited
    {
        get
        {
            return _isInited;
        }
    }

    /// <summary>
    /// Routes a successful purchase by SKU, passing false so each helper reloads the shop popup; an
    /// unknown SKU falls to default and grants nothing. ALL calls eight helpers, so the popup
    /// reloads eight times.
    /// </summary>
    private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase)
    {
        switch (purchase.SKU)
        {
            case REMOVE_ADS:
                RemoveAds(false);
                break;
            case TOWER_8:
                UnlockTower8(false);
                RemoveAds(false);
                break;
            case TOWER_9:
                UnlockTower9(false);
                RemoveAds(false);
                break;
            case TOWER_10:
                UnlockTower10(false);
                RemoveAds(false);
                break;
            case TOWER_11:
                UnlockTower11(false);
                RemoveAds(false);
                break;
            case TOWER_12:
                UnlockTower12(false);
                RemoveAds(false);
                break;
            case TOWER_13:
                UnlockTower13(false);
                RemoveAds(false);
                break;
            case WEAPON_1:
                UnlockWeapon1(false);
                RemoveAds(false);
                break;
            case ALL:
                UnlockTower8(false);
                UnlockTower9(false);
                UnlockTower10(false);
                UnlockTower11(false);
                UnlockTower12(false);
                UnlockTower13(false);
                UnlockWeapon1(false);
                RemoveAds(false);
                break;
            case MISSION11:
                UnlockMission11(false);
                RemoveAds(false);
                break;
            case MISSION14:
                UnlockMission14(false);
                RemoveAds(false);
                break;
            case MISSION17:
                UnlockMission17(false);
                RemoveAds(false);
                break;
            default:
                break;
        }
    }

    private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase)
    {

    }

    /// <summary>
    /// A failed purchase is only logged; nothing is granted.
    /// </summary>
    private void OnProductPurchased(BillingResult result)
    {
        if (result.isSuccess)
        {
            OnProcessingPurchasedProduct(result.purchase);
        }
        else
        {

        }
        Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
    }

    private void OnProductConsumed(BillingResult result)
    {
        if (result.isSuccess)
        {
            OnProcessingConsumeProduct(result.purchase);
        }
        else
        {
        }
        Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
    }

    private void OnBillingConnected(BillingResult result)
    {
        // Unsubscribes first so this runs once. If setup fails, no details are requested and
        // IsInited stays false.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.isSuccess)
        {
            // The listener is attached before the request so its result is caught.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
        Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
    }

    private void OnRetrieveProductsFinised(BillingResult result)
    {
        // Also one-shot: success marks the store ready and restores owned products with auto set
        // to true, which shows no dialog.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

        if (result.isSuccess)
        {
            _isInited = true;
            UpdateStoreData(true);
        }
        else
        {
            Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);

        }
    }

    /// <summary>
    /// Re-grants everything the inventory lists as owned, passing true so no shop reload happens.
    /// When auto is true this is the silent restore after setup; when false, a result dialog is
    /// shown. When the store is not ready it calls Init, which returns at once after its first run,
    /// reports failure for a manual request and stops. Each product is checked on its own, so
    /// owning both ALL and TOWER_8 unlocks tower 8 twice.
    /// </summary>
    public void UpdateStoreData(bool auto)
    {
        Debug.Log("restore");

        if (!IsInited)
        {
            Init();

            if (!auto)
            {
                AndroidMessage.Create("Error!", "Restore failed");
            }

            return;
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(TOWER_8))
        {
            UnlockTower8(true);
            RemoveAds(true);
            Debug.Log("t8");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(TOWER_9))
        {
            UnlockTower9(true);
            RemoveAds(true);
            Debug.Log("t9");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(TOWER_10))
        {
            UnlockTower10(true);
            RemoveAds(true);
            Debug.Log("t10");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(TOWER_11))
        {
            UnlockTower11(true);
            RemoveAds(true);
            Debug.Log("t11");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(TOWER_12))
        {
            UnlockTower12(true);
            RemoveAds(true);
            Debug.Log("t12");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(TOWER_13))
        {
            UnlockTower13(true);
            RemoveAds(true);
            Debug.Log("t13");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(WEAPON_1))
        {
            UnlockWeapon1(true);
            RemoveAds(true);
            Debug.Log("w1");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(REMOVE_ADS))
        {
            RemoveAds(true);
            Debug.Log("ads");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(ALL))
        {
            UnlockTower8(true);
            UnlockTower9(true);
            UnlockTower10(true);
            UnlockTower11(true);
            UnlockTower12(true);
            UnlockTower13(true);
            UnlockWeapon1(true);
            RemoveAds(true);
            Debug.Log("all");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(MISSION11))
        {
            UnlockMission11(true);
            RemoveAds(true);
            Debug.Log("m11");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(MISSION14))
        {
            UnlockMission14(true);
            RemoveAds(true);
            Debug.Log("m14");
        }

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(MISSION17))
        {
            UnlockMission17(true);
            RemoveAds(true);
            Debug.Log("m17");
        }

        // Reached only after the full inventory pass, so success is shown even when nothing is
        // owned.
        if (!auto)
        {
            AndroidMessage.Create("Success!", "Restore Success");
        }
    }

    /// <summary>
    /// Sets the config flag that blocks ads and destroys the current ad objects; reloads the shop
    /// popup only for a live purchase.
    /// </summary>
    private void RemoveAds(bool isRestore)
    {
        Middle.Config.Instance.BlockAds = true;

        Admob.AdmobManager.Instance.DestroyAll();

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    /// <summary>
    /// Each tower helper passes its tower number and true to SetTowerLockStatus; towers 8 to 13
    /// each have a copy that follows the same pattern.
    /// </summary>
    private void UnlockTower8(bool isRestore)
    {
        Middle.UserData.Instance.SetTowerLockStatus(8, true);

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    private void UnlockTower9(bool isRestore)
    {
        Middle.UserData.Instance.SetTowerLockStatus(9, true);

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    private void UnlockTower10(bool isRestore)
    {
        Middle.UserData.Instance.SetTowerLockStatus(10, true);

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    private void UnlockTower11(bool isRestore)
    {
        Middle.UserData.Instance.SetTowerLockStatus(11, true);

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    private void UnlockTower12(bool isRestore)
    {
        Middle.UserData.Instance.SetTowerLockStatus(12, true);

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    private void UnlockTower13(bool isRestore)
    {
        Middle.UserData.Instance.SetTowerLockStatus(13, true);

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    private void UnlockWeapon1(bool isRestore)
    {
        // Weapon 1 calls SetWeaponLockStatus with no status argument, unlike the tower calls.
        Middle.UserData.Instance.SetWeaponLockStatus(1);

        if (!isRestore)
        {
            WorldMap.ShopPopupController.Current.Reload();
        }
    }

    /// <summary>
    /// Mission helpers ignore isRestore and never reload the shop popup.
    /// </summary>
    private void UnlockMission11(bool isRestore)
    {
        WorldMap.UIRootController.Instance.UnlockArea(10);
    }

    private void UnlockMission14(bool isRestore)
    {
        WorldMap.UIRootController.Instance.UnlockArea(13);
    }

    private void UnlockMission17(bool isRestore)
    {
        WorldMap.UIRootController.Instance.UnlockArea(16);
    }
}
