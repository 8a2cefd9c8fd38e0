using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop of the Menu scene: gear, boosters, resources and the in-app purchases.
/// </summary>
public class ShopTests : GameTest
{
    const string Grid = "Menu/Shop/ItemsTab/Viewport/Grid/ItemRow(Clone)/";

    [Fact]
    public void BuyAnAffordableItemAndOneTooDear()
    {
        // The knife must cost exactly these 100 gold: 100 - 100 leaves 0, so the sword is tried
        // with an empty purse.
        PlayerStickmanProfile.AddGold(100);
        Play("Menu", "click Menu/TopPanel/Shop");
        string shown = Run("click " + Grid + "knife/Buy", "show " + Grid + "knife");
        Assert.Equal(0, PlayerStickmanProfile.Gold);
        Assert.Contains("Bought", shown);
        // "Bought" does not contain "Buy", so this checks that the row's Buy button is gone, not
        // just that the label changed.
        Assert.DoesNotContain("Buy", shown);
        Assert.True(AllXmlParameters.itemsInfo.GetItemParameters("knife").isBought);

        shown = Run("click " + Grid + "sword/Buy", "show Menu/Messages/Message");
        Assert.Contains("text=\"Not enough gold!\"", shown);
        Assert.False(AllXmlParameters.itemsInfo.GetItemParameters("sword").isBought);
    }

    [Fact]
    public void BuyFromTheInfoWindowChargesOnce()
    {
        PlayerStickmanProfile.AddCrystal(25);
        Play("Menu", "click Menu/TopPanel/Shop", "click " + Grid + "golden_helmet/Info");
        string shown = Run("show Menu/Shop/InfoWindow");
        // The golden helmet is priced in crystals, 20 of them.
        Assert.Contains("Price text=\"20\"", shown);
        Assert.Contains("Value image=crystal", shown);
        // While the info window is open the tabs are hidden; they come back once it closes.
        Assert.DoesNotContain("Tabs", Run("show Menu/Shop"));

        shown = Run("click Menu/Shop/InfoWindow/Buy", "show Menu/Shop");
        // 25 - 20 = 5; a second charge would leave less or refuse the buy.
        Assert.Equal(5, PlayerStickmanProfile.Crystal);
        Assert.DoesNotContain("InfoWindow", shown);
        Assert.Contains("Tabs", shown);
        Assert.True(AllXmlParameters.itemsInfo.GetItemParameters("golden_helmet").isBought);
        Assert.Contains("Bought", Run("show " + Grid + "golden_helmet"));
    }

    [Fact]
    public void BuyABoosterAndResourceOffers()
    {
        PlayerStickmanProfile.AddGold(300);
        PlayerStickmanProfile.AddCrystal(5);
        Play("Menu", "click Menu/TopPanel/Shop", "click Menu/Shop/Tabs/Boosters");
        Run("click Menu/Shop/BoostersTab/Health/Gold1");
        // The Gold1 offer costs 100 gold (300 - 100 = 200) and brings Health to 3.
        Assert.Equal(3, BonusController.GetBonusQuantity(BoosterType.Health));
        Assert.Equal(200, PlayerStickmanProfile.Gold);

        Run("click Menu/Shop/Tabs/Gold", "click Menu/Shop/GoldTab/Crystal500");
        // Crystal500 trades the 5 crystals for 500 gold: 200 + 500 = 700.
        Assert.Equal(0, PlayerStickmanProfile.Crystal);
        Assert.Equal(700, PlayerStickmanProfile.Gold);

        // Energy is spent first, so the refill has room to show; it costs 200 gold (700 - 200 =
        // 500).
        EnergyController.instance.SpendEnergy();
        Run("click Menu/Shop/Tabs/Energy", "click Menu/Shop/EnergyTab/Gold1");
        Assert.Equal(500, PlayerStickmanProfile.Gold);
        Assert.Equal(5, EnergyController.instance.GetEnergy());

        // Each offer has its own cell.
        PlayerStickmanProfile.AddCrystal(10);
        Run("click Menu/Shop/Tabs/Boosters", "click Menu/Shop/BoostersTab/Shield/Crystal10");
        Assert.Equal(0, PlayerStickmanProfile.Crystal);
        Assert.Equal(12, BonusController.GetBonusQuantity(BoosterType.Shield));
        // With 0 crystals left, the 2500 offer must be refused.
        Run("click Menu/Shop/Tabs/Gold", "click Menu/Shop/GoldTab/Crystal2500");
        Assert.Contains("Not enough crystals!", Run("show Menu/Messages/Message"));
    }

    [Fact]
    public void InAppPurchasesGoThroughTheStore()
    {
        Play("Menu", "click Menu/TopPanel/Shop", "click Menu/Shop/Tabs/Crystals");
        // Without a paying store the purchase fails, and no progress indicator may remain.
        string shown = Run("click Menu/Shop/CrystalTab/Pack1", "show Menu/Messages");
        Assert.Contains("The purchase did not go through.", shown);
        Assert.DoesNotContain("PurchaseProgress", shown);
        Assert.Equal(0, PlayerStickmanProfile.Crystal);

        // The finally block turns paying off again, so later tests still meet a refusing store.
        AppStore.PayForTests(true);
        try
        {
            // The failure message from the first attempt is dismissed before buying again.
            Run("click Menu/Messages/InAppMessage/OK", "click Menu/Shop/CrystalTab/Pack1");
            Assert.Equal(50, PlayerStickmanProfile.Crystal);
            Assert.Contains("Thank you for your purchase!", Run("show Menu/Messages"));
            Assert.NotNull(Find("Menu/TopPanel/NoAds"));

            Run("click Menu/TopPanel/NoAds", "wait 0.1");
            // Removing ads stores 666 under RemoveAD and removes every no-ads button.
            Assert.Equal(666, PlayerPrefs.GetInt("RemoveAD"));
            Assert.Null(Find("Menu/TopPanel/NoAds"));
            Assert.Null(Find("Menu/RemoveAds"));
            Assert.Null(Find("Menu/Shop/NoAdsTab/RemoveAds"));

            // A restore gives back what the store bought, not the spent crystals.
            PlayerPrefs.DeleteKey("RemoveAD");
            Run("click Menu/Shop/Tabs/NoAds", "click Menu/Shop/NoAdsTab/Restore");
            Assert.Equal(666, PlayerPrefs.GetInt("RemoveAD"));
            Assert.Equal(50, PlayerStickmanProfile.Crystal);
            Assert.Contains("Purchases restored.", Run("show Menu/Messages"));
        }
        finally
        {
            AppStore.PayForTests(false);
        }
    }

    [Fact]
    public void AnUnboughtItemWearsNothing()
    {
        Play("Menu");
        ShopItemScript sandals = StickmanShopPopup.instance.GetItemButton("sandals");
        string worn = null;
        sandals.OnWearItem += (part, id) => worn = id;
        // Dressing an item that was never bought must not raise OnWearItem.
        sandals.dressItem();
        Assert.Null(worn);
    }
}
