// Stand-in for Google Play billing through the Android native plugin (AndroidInAppPurchaseManager, its inventory,
// GoogleProductTemplate, GPaymnetManagerExample): no store here, and it answers unpaid. No product is ever bought
// or listed; a purchase is logged as not paid; consuming a product that isn't owned fails. Only a test's own call
// to AndroidInventory.AddPurchase marks a product owned.
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
    public string SKU, Title, LocalizedPrice, OriginalJson;
}

public class AndroidInventory
{
    readonly List<string> owned = new List<string>();
    public List<GoogleProductTemplate> Products { get; } = new List<GoogleProductTemplate>();
    public bool IsProductPurchased(string SKU) => owned.Contains(SKU);
    public void AddPurchase(string SKU) => owned.Add(SKU);
    internal bool Remove(string SKU) => owned.Remove(SKU);
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public AndroidInventory Inventory { get; } = new AndroidInventory();
    public void Purchase(string SKU) => Debug.Log("Billing: purchase of " + SKU + " not paid");
}

public static class GPaymnetManagerExample
{
    public static bool isInited { get; private set; }

    public static void init()
    {
        isInited = true;
        Debug.Log("Billing: connected, no products listed");
    }

    public static void consume(string SKU) =>
        Debug.Log(AndroidInAppPurchaseManager.instance.Inventory.Remove(SKU)
            ? "Billing: consumed " + SKU : "Billing: consume of " + SKU + " failed, not owned");
}
