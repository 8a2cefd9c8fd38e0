/*
 * Builds the shop popup's object tree under the given root and assigns each built part to a field
 * of the popup, so the popup script finds its tabs, grid, prefabs and info window already set.
 * Shop drives the build. It calls InApp for each purchase button, ItemCell for the two halves of
 * the item row, and InfoWindow, which calls StatRow once per stat. The tab buttons only route
 * clicks to the popup's open methods, and the templates sit under a separate Prefabs object rather
 * than a tab.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The shop popup: its tab buttons and tabs, the gear grid with the row prefab that Init
    /// instantiates, the booster and resource prefabs, the crystal packs, no-ads and restore, and
    /// the item info window.
    /// </summary>
    static StickmanShopPopup Shop(GameObject root)
    {
        StickmanShopPopup shop = Popup<StickmanShopPopup>("Shop", root.transform);
        shop.bronzeBack = Sprite("back_bronze");
        shop.silverBack = Sprite("back_silver");
        shop.goldenBack = Sprite("back_gold");
        shop.goldSprite = Sprite("gold");
        shop.crystalSprite = Sprite("crystal");
        shop.inAppSprite = Sprite("dollar");

        GameObject tabs = Obj("Tabs", shop);
        // Items and NoAds pass the popup's methods straight through. The three resource tabs go
        // through lambdas that fix the ShopResourcesType, so one OpenPanel overload serves Gold,
        // Energy and Crystals.
        Button("Items", tabs.transform, shop.OpenPanel);
        Button("Boosters", tabs.transform, shop.OpenBoosterPanel);
        Button("Gold", tabs.transform, () => shop.OpenPanel(ShopResourcesType.Gold));
        Button("Energy", tabs.transform, () => shop.OpenPanel(ShopResourcesType.Energy));
        Button("Crystals", tabs.transform, () => shop.OpenPanel(ShopResourcesType.Crystal));
        Button("NoAds", tabs.transform, shop.OpenNoAdsPanel);
        Button("Close", shop, shop.ClosePanel);

        shop.itemsTab = Obj("ItemsTab", shop);
        RectTransform viewport = Add<RectTransform>("Viewport", shop.itemsTab);
        // The viewport has a fixed 600 by 400 size. The grid inside it carries both a
        // GridLayoutGroup and the cell fitter, whose resizeX and negative horizontal margin are
        // set here.
        viewport.sizeDelta = new Vector2(600, 400);
        GameObject grid = Obj("Grid", viewport);
        Add<GridLayoutGroup>(grid);
        shop.itemsGrid = Add<GridCellSizeFitter>(grid);
        shop.itemsGrid.resizeX = true;
        shop.itemsGrid.margins = new Vector2(-20, 0);

        shop.boostersTab = Obj("BoostersTab", shop);
        shop.healthGroup = Obj("Health", shop.boostersTab).transform;
        shop.shieldGroup = Obj("Shield", shop.boostersTab).transform;
        shop.rageGroup = Obj("Rage", shop.boostersTab).transform;
        shop.goldTab = Obj("GoldTab", shop);
        shop.energyTab = Obj("EnergyTab", shop);

        shop.crystalTab = Obj("CrystalTab", shop);
        // Each crystal pack has its own product id and a crystal amount of 50, 150 or 500, which
        // InApp turns into the labels +50, +150 and +500.
        shop.allCrystalScript = new InAppButtonScript[]
        {
            InApp("Pack1", shop.crystalTab, "crystals_small", 50),
            InApp("Pack2", shop.crystalTab, "crystals_medium", 150),
            InApp("Pack3", shop.crystalTab, "crystals_large", 500),
        };
        shop.noAdsTab = Obj("NoAdsTab", shop);
        // Passing 0 crystals makes InApp label this button No ads instead of a count.
        shop.removeAdsButton = InApp("RemoveAds", shop.noAdsTab, "remove_ads", 0);
        shop.removeAdsButton.gameObject.AddComponent<RemoveADs>();
        shop.restorePurchaseButton = Add<RestoreButton>(Button("Restore", shop.noAdsTab.transform).gameObject);

        InfoWindow(shop, tabs);

        // Holds the templates: one item row with Left and Right cells, a booster entry and a
        // resource entry. The last two share the same layout of a Value image, a Price label and a
        // Count label on a button.
        GameObject prefabs = Obj("Prefabs", shop, false);
        shop.itemRowPrefab = Add<DoubleItemScript>("ItemRow", prefabs);
        shop.itemRowPrefab.Left = ItemCell("Left", shop.itemRowPrefab);
        shop.itemRowPrefab.Right = ItemCell("Right", shop.itemRowPrefab);
        shop.boosterPrefab = Add<ShopBoosterScript>(Button("Booster", prefabs.transform).gameObject);
        shop.boosterPrefab.valueTypeImage = Image("Value", shop.boosterPrefab);
        shop.boosterPrefab.priceText = Label("Price", shop.boosterPrefab);
        shop.boosterPrefab.countText = Label("Count", shop.boosterPrefab);
        shop.resourcesPrefab = Add<ShopResourcesScript>(Button("Resource", prefabs.transform).gameObject);
        shop.resourcesPrefab.valueTypeImage = Image("Value", shop.resourcesPrefab);
        shop.resourcesPrefab.priceText = Label("Price", shop.resourcesPrefab);
        shop.resourcesPrefab.countText = Label("Count", shop.resourcesPrefab);
        return shop;
    }

    /// <summary>
    /// Builds a purchase button and stores the button, product id and crystal count on an added
    /// InAppButtonScript. A positive count gives a Count label such as +150, and zero or less gives
    /// No ads.
    /// </summary>
    static InAppButtonScript InApp(string name, GameObject parent, string productId, int crystals)
    {
        Button button = Button(name, parent.transform);
        InAppButtonScript inApp = Add<InAppButtonScript>(button.gameObject);
        inApp.button = button;
        inApp.productId = productId;
        inApp.crystals = crystals;
        Label("Count", button, crystals > 0 ? "+" + crystals : "No ads");
        return inApp;
    }

    static ShopItemScript ItemCell(string name, Component row)
    {
        ShopItemScript cell = Add<ShopItemScript>(name, row);
        cell.gameObject.AddComponent<Outline>();
        cell.iconBack = Image("Back", cell);
        cell.icon = Image("Icon", cell);
        cell.priceObject = Obj("Price", cell);
        cell.valueImage = Image("Value", cell.priceObject.transform);
        cell.price = Label("Amount", cell.priceObject.transform);
        cell.boughtMark = Image("Bought", cell).gameObject;
        cell.buyButton = Button("Buy", cell);
        // Only a bought item shows its wear button.
        cell.wearButton = Button("Wear", cell.boughtMark.transform);
        cell.infoButton = Button("Info", cell);
        return cell;
    }

    static void InfoWindow(StickmanShopPopup shop, GameObject tabs)
    {
        // The info window is added with a false flag and keeps the Tabs object it is given. Its
        // Close button calls the window's own Deactivate.
        AcceptBuyWindow window = Add<AcceptBuyWindow>("InfoWindow", shop, false);
        window.tabs = tabs;
        window.iconImage = Image("Icon", window);
        window.value = Image("Value", window);
        window.price = Label("Price", window);
        // Each StatRow call returns the slider and hands back the row's value label through out,
        // so one line fills both fields of a stat.
        window.attackSlider = StatRow("Attack", window, out window.attackValue);
        window.defenceSlider = StatRow("Defence", window, out window.defenceValue);
        window.healthSlider = StatRow("Health", window, out window.healthValue);
        window.rageSlider = StatRow("Rage", window, out window.rageValue);
        window.blockSlider = StatRow("Block", window, out window.blockValue);
        window.speedSlider = StatRow("Speed", window, out window.speedValue);
        window.buyButton = Button("Buy", window);
        Button("Close", window, window.Deactivate);
    }

    static Slider StatRow(string name, Component window, out Text value)
    {
        GameObject row = Obj(name, window);
        value = Label("Value", row.transform);
        return Slider("Bar", row.transform, 0, 50);
    }
}
