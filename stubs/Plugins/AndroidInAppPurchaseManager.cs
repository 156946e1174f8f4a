// Stand-in for the Google Play billing plug-in: the store answers on the next frame; nothing is paid, so a purchase fails as unpaid and the
// inventory is empty, unless a test marks a product bought.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager
{
    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    private static AndroidInAppPurchaseManager client;

    public static AndroidInAppPurchaseManager Client
    {
        get { return client ?? (client = new AndroidInAppPurchaseManager()); }
    }

    public readonly AndroidInventory Inventory = new AndroidInventory();
    private readonly List<string> paid = new List<string>();

    public void AddProduct(string sku)
    {
    }

    /// <summary>
    /// The key is ignored and setup always succeeds; the real plug-in uses it, the app's Google
    /// Play licence key, to check purchases.
    /// </summary>
    public void Connect(string base64Key)
    {
        Debug.Log("Billing: connected");
        Raise(ActionBillingSetupFinished, new BillingResult(0, "setup finished", null));
    }

    public void RetrieveProducDetails()
    {
        Debug.Log("Billing: product details retrieved");
        Raise(ActionRetrieveProducsFinished, new BillingResult(0, "products retrieved", null));
    }

    public void Purchase(string sku)
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = sku;
        if (paid.Contains(sku))
        {
            Inventory.purchases.Add(sku);
            Debug.Log("Billing: purchase " + sku + " succeeded");
            Raise(ActionProductPurchased, new BillingResult(0, "purchased", purchase));
        }
        else
        {
            Debug.Log("Billing: purchase " + sku + " failed (unpaid)");
            // 1 is Google Play's user-cancelled code, so an unpaid purchase looks like one the
            // player backed out of.
            Raise(ActionProductPurchased, new BillingResult(1, "unpaid", purchase));
        }
    }

    public void Consume(string sku)
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = sku;
        bool owned = Inventory.purchases.Remove(sku);
        Debug.Log("Billing: consume " + sku + (owned ? " succeeded" : " failed (not owned)"));
        // 8 is Google Play's item-not-owned code.
        Raise(ActionProductConsumed, new BillingResult(owned ? 0 : 8, owned ? "consumed" : "not owned", purchase));
    }

    /// <summary>
    /// Tests only: the store will accept payment for sku, so the next Purchase of it succeeds.
    /// </summary>
    public void MarkPurchasedForTest(string sku)
    {
        paid.Add(sku);
    }

    private static void Raise(Action<BillingResult> action, BillingResult result)
    {
        if (action == null)
        {
            return;
        }
        PluginAnswers.Post(() => action(result));
    }
}

public class AndroidInventory
{
    internal readonly List<string> purchases = new List<string>();

    public bool IsProductPurchased(string sku)
    {
        return purchases.Contains(sku);
    }
}

public class BillingResult
{
    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;

    public BillingResult(int response, string message, GooglePurchaseTemplate purchase)
    {
        this.response = response;
        this.message = message;
        this.purchase = purchase;
    }

    /// <summary>
    /// Response 0 is the store's OK.
    /// </summary>
    public bool isSuccess
    {
        get { return response == 0; }
    }
}

public class GooglePurchaseTemplate
{
    public string SKU;
}
