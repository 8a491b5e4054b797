/*
 * Wraps an Android in-app purchase manager for UI buttons. The store manager is reached through
 * SA_Singleton<AndroidInAppPurchaseManager>, while GPaymnetManagerExample handles setup and
 * consuming. Start runs that setup, and the test methods act only when
 * GPaymnetManagerExample.isInited is true, doing nothing otherwise. PurchasePack maps a button
 * name to a product id; if the inventory already lists that product as purchased, it consumes it
 * instead of starting a new purchase. The health, armour and missile methods make no store call:
 * each opens a GameController popup whose last setPopUp argument is a short action code telling
 * which pack was chosen.
 */
using UnityEngine;

public class IAPs : MonoBehaviour {

	void Start () {
        GPaymnetManagerExample.init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Gives buttons a way to repeat the setup that Start performs.
    /// </summary>
    public void init()
    {
        GPaymnetManagerExample.init();
    }

    public void TestPurchase()
    {
        if(GPaymnetManagerExample.isInited)
        {
            // "android.test.purchased" is Google Play's reserved test product that always
            // completes as bought.
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("android.test.purchased");
        }else
        {
            
        }
    }

    public void Purchase_CoinPackOne()
    {
        if (GPaymnetManagerExample.isInited)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(" ");
        }
        else
        {

        }
    }
    public void FailPurchase()
    {
        if(GPaymnetManagerExample.isInited)
        {
            // "android.test.item_unavailable" is Google Play's reserved test product that always
            // reports the item as unavailable.
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("android.test.item_unavailable");
        }else
        {
            
        }
    }

    public void ConsumeProduct()
    {
        if(GPaymnetManagerExample.isInited)
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased(" "))
            {
                GPaymnetManagerExample.consume("android.test.purchased");
            }else
            {
            }
        }else
        {
  
        }
    }

    /// <summary>
    /// There is no isInited check here, so this relies on the setup having finished and the
    /// inventory being loaded. Names are matched exactly and case-sensitively; a name that matches
    /// no branch does nothing.
    /// </summary>
    public void PurchasePack(string name)
    {
        if (name.Equals("cashpack_1"))
        {
            // A pack still in the inventory is consumed rather than bought again, so one press
            // clears an owned pack and a later press starts a new purchase.
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("cp_1"))
            {
                GPaymnetManagerExample.consume("cp_1");
            }else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("cp_1");
            }
        }else if (name.Equals("cashpack_2"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("cp_2"))
            {
                GPaymnetManagerExample.consume("cp_2");
            }else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("cp_2");
            }
        }else if (name.Equals("cashpack_3"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("cp_3"))
            {
                GPaymnetManagerExample.consume("cp_3");
            }else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("cp_3");
            }
        }else if (name.Equals("goldpack_1"))
        { 
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("gp_1"))
            {
                GPaymnetManagerExample.consume("gp_1");
            }else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("gp_1");
            }
        }else if (name.Equals("goldpack_2"))
        {
            if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("gp_2"))
            {
                GPaymnetManagerExample.consume("gp_2");
            }else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("gp_2");
            }
        }else if (name.Equals("goldpack_3"))
        {
            if(SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("gp_3"))
            {
                GPaymnetManagerExample.consume("gp_3");
            }else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("gp_3");
            }
        }
        else if (name.Equals("offerpack_1"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("offerpack_1"))
            {
                GPaymnetManagerExample.consume("offerpack_1");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("offerpack_1");
            }
        }
        else if (name.Equals("offerpack_2"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("offerpack_2"))
            {
                GPaymnetManagerExample.consume("offerpack_2");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("offerpack_2");
            }
        }
        else if (name.Equals("offerpack_3"))
        {
            if (SA_Singleton<AndroidInAppPurchaseManager>.instance.Inventory.IsProductPurchased("offerpack_3"))
            {
                GPaymnetManagerExample.consume("offerpack_3");
            }
            else
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("offerpack_3");
            }
        }else if (name.Equals("removeads"))
        {
            // Unlike the packs above, "remove_ads" is never consumed here; every press starts a
            // purchase.
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase("remove_ads");
        }
    }

    /// <summary>
    /// Accepts "Healthpack_1" to "Healthpack_3" and passes the codes "hp1" to "hp3"; any other
    /// string opens nothing.
    /// </summary>
    public void HealthPacks(string pack)
    {
        if (pack.Equals("Healthpack_1"))
        {
            // GameController is looked up again on every call rather than stored, and must exist
            // in the scene with a popup prefab holding a PopUp component.
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Health Packs", "Do you want to buy Health Pack 1 ?", "Yes", "hp1");
            // As in GunStore, false keeps the popup's local layout under the GameController's
            // transform.
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
        else if (pack.Equals("Healthpack_2"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Health Packs", "Do you want to buy Health Pack 2 ?", "Yes", "hp2");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
        else if (pack.Equals("Healthpack_3"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Health Packs", "Do you want to buy Health Pack 3 ?", "Yes", "hp3");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
    }

    /// <summary>
    /// Expects the plural "ArmourPacks_1" to "ArmourPacks_3" and passes the codes "Ar1" to "Ar3".
    /// </summary>
    public void ArmourPacks(string pack)
    {
        if (pack.Equals("ArmourPacks_1"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Armour Packs", "Do you want to buy Armour Pack 1 ?", "Yes", "Ar1");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
        else if (pack.Equals("ArmourPacks_2"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Armour Packs", "Do you want to buy Armour Pack 2 ?", "Yes", "Ar2");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
        else if (pack.Equals("ArmourPacks_3"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Armour Packs", "Do you want to buy Armour Pack 3 ?", "Yes", "Ar3");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
    }

    /// <summary>
    /// Expects "Missilepack_1" to "Missilepack_3" and passes the codes "Mp1" to "Mp3", in the same
    /// way as the health packs.
    /// </summary>
    public void MissilePacks(string pack)
    {
        if (pack.Equals("Missilepack_1"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Missile Packs", "Do you want to buy Missile Pack 1 ?", "Yes", "Mp1");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
        else if (pack.Equals("Missilepack_2"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Missile Packs", "Do you want to buy Missile Pack 2 ?", "Yes", "Mp2");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
        else if (pack.Equals("Missilepack_3"))
        {
            GameObject popObj = Object.Instantiate(FindObjectOfType<GameController>().popup);
            popObj.GetComponent<PopUp>().setPopUp("Missile Packs", "Do you want to buy Missile Pack 3 ?", "Yes", "Mp3");
            popObj.gameObject.transform.SetParent(FindObjectOfType<GameController>().gameObject.transform, false);
        }
    }
}
