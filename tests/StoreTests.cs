/*
 * xUnit tests that open the menu scene, find store components and drive them through their public
 * methods. Each test checks the effects in PlayerPrefs, in UI text and sprite names, in the
 * pop-ups raised and in the host log. UnityHost.Run advances simulated time so that delayed work
 * can finish before the next assertion.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void GunStoreShowsStatsBuysEquipsAndRefusesShortMoney()
    {
        Open(Scenes.Menu);
        var store = Find<GunStore>();
        Assert.Equal("M 107", store.CurrentGunName.text);
        // The default gun's range bar is compared to 0.9 to three decimal places, so float
        // rounding in the fill does not fail the test.
        Assert.Equal(0.9f, store.rangeBar.fillAmount, 3);
        store.openGunType("Rifle");
        Assert.True(store.RifleContent.activeSelf && !store.SniperContent.activeSelf);
        Assert.Equal("AK 47", store.CurrentGunName.text);
        // The button sprite name shows the gun's state: "Buy" before purchase and "Equipped" after
        // equipping.
        Assert.Equal("Buy", store.buyBtn.image.sprite.name);

        store.buyGun();
        Assert.Equal("Congratulations!", Title(LastPopUp()));
        Assert.Equal(200, PlayerPrefs.GetInt("total_cash"));
        Assert.Equal("purchased", PlayerPrefs.GetString("AK 47_status"));
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Rifle_Gun"));
        // buyGun on a gun that is already purchased equips it and does not charge again; a third
        // call only raises the "Already Equiped" pop-up.
        store.buyGun();
        Assert.Equal("AK 47", PlayerPrefs.GetString("CurrentGunName"));
        Assert.Equal("Equipped", store.buyBtn.image.sprite.name);
        store.buyGun();
        Assert.Equal("Already Equiped", Title(LastPopUp()));

        store.openGunName("M4A 1");
        store.buyGun();
        Assert.Equal("Not Enough Cash", Title(LastPopUp()));
        // A refused purchase leaves the cash balance at the 200 left over from the AK 47.
        Assert.Equal(200, PlayerPrefs.GetInt("total_cash"));
        store.openGunType("Sniper");
        store.openGunName("MK 11");
        Assert.Equal("GoldIcon", store.priceIcon.sprite.name);
        store.buyGun();
        Assert.Equal("Not Enough Gold", Title(LastPopUp()));
        Assert.Equal("unpurchased", PlayerPrefs.GetString("MK 11_status"));
        Assert.Equal(20, PlayerPrefs.GetInt("total_gold"));
        PlayerPrefs.SetInt("total_gold", 50);
        store.buyGun();
        // With 50 gold, buying MK 11 leaves 10, so the test expects a price of 40 gold, which is
        // more than the 20 gold checked above.
        Assert.Equal(10, PlayerPrefs.GetInt("total_gold"));
        Assert.Equal("purchased", PlayerPrefs.GetString("MK 11_status"));
    }

    [Fact]
    public void InAppStoreFillsPacksSwitchesTabsAndBillingNeverPays()
    {
        Open(Scenes.Menu);
        var store = Find<InappStore>();
        Assert.Equal("1000", store.CashUI[0].UI_value.text);
        Assert.Equal("$4.99", store.GoldUI[2].UI_price.text);
        Assert.Equal("10000", store.OfferUI[2].UI_value.text);
        Assert.True(store.packs[0].activeSelf);
        store.showPack("GoldPacks");
        Assert.False(store.packs[0].activeSelf);
        Assert.True(store.packs[1].activeSelf);
        Assert.Equal("Selected", store.Btns[1].image.sprite.name);
        // After 3.5 simulated seconds, the pack prices have been filled into CashUI.
        UnityHost.Run(3.5f);
        Assert.Equal("$0.99", store.CashUI[0].UI_price.text);

        var iaps = Find<IAPs>();
        iaps.PurchasePack("cashpack_1");
        iaps.TestPurchase();
        // The billing stub never pays, so both the pack purchase and the test purchase are logged
        // as not paid and leave the inventory unchanged.
        Assert.True(Logged("Billing: purchase of cp_1 not paid"));
        Assert.True(Logged("Billing: purchase of android.test.purchased not paid"));
        Assert.False(AndroidInAppPurchaseManager.instance.Inventory.IsProductPurchased("cp_1"));
        Assert.Equal(500, PlayerPrefs.GetInt("total_cash"));
        iaps.ConsumeProduct();
        // With nothing owned, ConsumeProduct writes no consume line to the log.
        Assert.DoesNotContain(UnityHost.Log, l => l.StartsWith("Billing: consume"));

        // A product already in the inventory is consumed when its pack is bought; once it is gone,
        // the next purchase goes to billing again.
        AndroidInAppPurchaseManager.instance.Inventory.AddPurchase("gp_2");
        iaps.PurchasePack("goldpack_2");
        Assert.True(Logged("Billing: consumed gp_2"));
        Assert.False(AndroidInAppPurchaseManager.instance.Inventory.IsProductPurchased("gp_2"));
        iaps.PurchasePack("goldpack_2");
        Assert.True(Logged("Billing: purchase of gp_2 not paid"));
    }

    [Fact]
    public void PowerUpPacksShowCountsAndAreBoughtWithCash()
    {
        Open(Scenes.Menu);
        var packs = Find<HealthPacks>();
        Assert.True(packs.packs[0].activeSelf);
        packs.showPack("Missile");
        Assert.True(packs.packs[2].activeSelf && !packs.packs[0].activeSelf);
        var gc = Find<GameController>();
        var iaps = Find<IAPs>();

        iaps.HealthPacks("Healthpack_1");
        Assert.Equal("Do you want to buy Health Pack 1 ?", LastPopUp().msg.text);
        LastPopUp().PopUpAction();
        Assert.Equal("1", gc.PowerUpText.text);
        // After the health pack is bought, the cash text reads "0".
        Assert.Equal("0", gc.cashTxt.text);
        packs.ScoreSet("Healthpack");
        Assert.Equal("1", packs.PowerUpCounter.text);
        Assert.Equal("Healthpack", packs.PowerUpsImage.sprite.name);

        UnityHost.Run(0.5f);
        iaps.MissilePacks("Missilepack_1");
        LastPopUp().PopUpAction();
        // The missile pack is confirmed with no cash, and the Missile count stays at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Missile"));
        PlayerPrefs.SetInt("total_cash", 1000);
        UnityHost.Run(0.5f);
        iaps.ArmourPacks("ArmourPacks_2");
        LastPopUp().PopUpAction();
        // With 1000 cash, ArmourPacks_2 grants 3 armour and spends all 1000, and the health pack
        // bought earlier keeps its count of 1.
        Assert.Equal(3, PlayerPrefs.GetInt("Armor"));
        Assert.Equal(0, PlayerPrefs.GetInt("total_cash"));
        Assert.Equal("0", gc.cashTxt.text);
        Assert.Equal("3", gc.PowerUpText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Healthpack"));
    }

    [Fact]
    public void PopUpActionsDoWhatTheirNamesSay()
    {
        Open(Scenes.Menu);
        var gc = Find<GameController>();
        // Each pop-up is made from the controller's prefab and parented under it. Its action runs
        // at once, after half a simulated second has passed.
        PopUp Pop(string action)
        {
            UnityHost.Run(0.5f);
            var p = Object.Instantiate(gc.popup).GetComponent<PopUp>();
            p.transform.SetParent(gc.transform, false);
            p.setPopUp("t", "m", "b", action);
            p.PopUpAction();
            return p;
        }
        Pop("review");
        Assert.Equal("Done", PlayerPrefs.GetString("Review"));
        Assert.Contains(UnityHost.Log, l => l.StartsWith("OpenURL https://play.google.com/"));
        Pop("hint");
        Assert.Equal("Done", PlayerPrefs.GetString("Hint"));
        var ok = Pop("ok");
        UnityHost.Run(0.5f);
        // Unity's == reports destroyed objects as null, so this checks that "ok" has destroyed its
        // pop-up.
        Assert.True(ok == null);
        Pop("addcash400");
        UnityHost.Run(1.5f);
        // The assertion expects the 400 added cash to show as a total of 900 after 1.5 simulated
        // seconds.
        Assert.Equal(900, PlayerPrefs.GetInt("total_cash"));
        Assert.Equal("NotDone", PlayerPrefs.GetString("Login"));
        Pop("HK MP5");
        Assert.Equal("HK MP5", Find<GunStore>().CurrentGunName.text);
        Assert.Equal(1f, Alpha("GunStore"));
        Pop("purchaseSeasonSnow");
        Assert.Equal("Not Enough Gold", Title(LastPopUp()));
        Assert.Equal("locked", PlayerPrefs.GetString("snow"));
        LastPopUp().PopUpAction();
        // Acting on the "Not Enough Gold" pop-up opens the gold packs tab.
        Assert.True(GameObject.Find("GoldPacks").activeSelf);
        PlayerPrefs.SetInt("total_gold", 300);
        Pop("purchaseSeasonAutumn");
        UnityHost.Run(1);
        Assert.Equal("unlocked", PlayerPrefs.GetString("autumn"));
        // The autumn season unlocks and the gold drops from 300 to 100, so the test expects a
        // price of 200 gold.
        Assert.Equal(100, PlayerPrefs.GetInt("total_gold"));
        Pop("quit");
        Assert.True(UnityHost.QuitRequested);
        Assert.True(PlayerPrefs.HasKey("NowDate"));
        // Quitting stores NowDate and schedules seven notifications.
        Assert.Equal(7, AndroidNotificationManager.instance.scheduled.Count);
    }
}
