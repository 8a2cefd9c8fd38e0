/*
 * Init has to run before any OpenPanel overload. It sets the static instance and builds the gear
 * grid two items per row for each ItemType, recording each row's type and each item's button by
 * id. It also fills the booster groups and the gold and energy tabs from the additional offers.
 * Every OpenPanel variant ends in ShowTab, which activates only the requested tab and then opens
 * the base panel. Each item button's buy callback runs BuyItem, and wear clicks are passed on
 * through OnItemButtonClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The shop: gear rows built from xml/Items, boosters and resources from xml/ShopItems, the crystal
/// packs and the no-ads purchase, each on its own tab.
/// </summary>
public class StickmanShopPopup : PopupPanel
{
    public static StickmanShopPopup instance;

    [Header("Tabs")]
    public GameObject itemsTab;
    public GameObject boostersTab;
    public GameObject goldTab;
    public GameObject energyTab;
    public GameObject crystalTab;
    public GameObject noAdsTab;

    [Header("Gear")]
    public DoubleItemScript itemRowPrefab;
    public GridCellSizeFitter itemsGrid;
    public Sprite bronzeBack;
    public Sprite silverBack;
    public Sprite goldenBack;
    public Sprite goldSprite;
    public Sprite crystalSprite;
    public Sprite inAppSprite;

    [Header("Boosters and resources")]
    public ShopBoosterScript boosterPrefab;
    public Transform healthGroup;
    public Transform shieldGroup;
    public Transform rageGroup;
    public ShopResourcesScript resourcesPrefab;

    [Header("In-app")]
    public InAppButtonScript[] allCrystalScript;
    public InAppButtonScript removeAdsButton;
    public RestoreButton restorePurchaseButton;

    public event Action<BodyPart, string> OnItemButtonClicked;

    /// <summary>
    /// Maps an item id to its button, so BuyItem and GetItemButton can find it; itemRows keeps each
    /// row's type so ShowItems can filter the rows.
    /// </summary>
    private Dictionary<string, ShopItemScript> itemButtons;
    private List<KeyValuePair<ItemType, DoubleItemScript>> itemRows;

    public void Init()
    {
        instance = this;
        itemButtons = new Dictionary<string, ShopItemScript>();
        itemRows = new List<KeyValuePair<ItemType, DoubleItemScript>>();
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            ItemParameters[] items = AllXmlParameters.itemsInfo.GetAllItems(new ItemType[] { type });
            // Items are paired in order, so five items make the rows (0,1), (2,3) and (4), and
            // only the last of these is marked odd.
            for (int i = 0; i < items.Length; i += 2)
            {
                DoubleItemScript row = Instantiate(itemRowPrefab, itemsGrid.transform);
                itemRows.Add(new KeyValuePair<ItemType, DoubleItemScript>(type, row));
                InitItem(row.Left, items[i]);
                if (i + 1 < items.Length)
                {
                    InitItem(row.Right, items[i + 1]);
                    row.SetEven();
                }
                else
                {
                    row.SetOdd();
                }
            }
        }

        ShopAdditionalItemsInfo offers = AllXmlParameters.shopAdditionalItemsInfo;
        InitBoosters(offers.GetAllMedicines(), healthGroup);
        InitBoosters(offers.GetAllShields(), shieldGroup);
        InitBoosters(offers.GetAllRages(), rageGroup);
        InitResources(offers.GetAllGoldOffers(), goldTab.transform);
        InitResources(offers.GetAllEnergyOffers(), energyTab.transform);
    }

    void InitItem(ShopItemScript itemScript, ItemParameters item)
    {
        // The indexer overwrites, so when an id repeats, the later button replaces the earlier
        // one.
        itemButtons[item.id] = itemScript;
        itemScript.name = item.id;
        Sprite icon = Resources.Load<Sprite>(AllXmlParameters.itemsInfo.GetIconPath(item));
        string id = item.id;
        itemScript.Init(id, item.price, item.itemType, GetClassSprite(item.itemClass), GetValueSprite(item.valueType), icon, () => BuyItem(id));
        // The wear event is relayed only if something has subscribed to OnItemButtonClicked when
        // the click happens.
        itemScript.OnWearItem += (bodyPart, itemID) =>
        {
            if (OnItemButtonClicked != null) OnItemButtonClicked(bodyPart, itemID);
        };
    }

    /// <summary>
    /// Buys an item not bought yet when the player has its price, else shows the not-enough message;
    /// the item's row is refreshed either way.
    /// </summary>
    void BuyItem(string id)
    {
        // The item is looked up again when the click happens, so isBought reflects the item's
        // state at that moment.
        ItemParameters item = AllXmlParameters.itemsInfo.GetItemParameters(id);
        if (!item.isBought)
        {
            // With a gold item priced 500 and 300 gold, both purchase branches fail and the gold
            // message is shown. Any value type other than Gold or Crystal falls through to the
            // crystal message.
            if (item.valueType == ValueType.Gold && PlayerStickmanProfile.Gold >= item.price)
            {
                PlayerStickmanProfile.RemoveGold(item.price);
                AllXmlParameters.itemsInfo.BuyItem(id);
            }
            else if (item.valueType == ValueType.Crystal && PlayerStickmanProfile.Crystal >= item.price)
            {
                PlayerStickmanProfile.RemoveCrystal(item.price);
                AllXmlParameters.itemsInfo.BuyItem(id);
            }
            else if (item.valueType == ValueType.Gold)
            {
                MessagePopupManager.ShowNotEnoughGoldPopup();
            }
            else
            {
                MessagePopupManager.ShowNotEnoughCrystalPopup();
            }
        }
        // The row is refreshed in every case: after a buy, after a refusal, and when the item was
        // already bought.
        itemButtons[id].UpdateState();
    }

    void InitBoosters(BoosterOfferInfo[] offers, Transform group)
    {
        foreach (BoosterOfferInfo offer in offers)
        {
            ShopBoosterScript booster = Instantiate(boosterPrefab, group);
            // The object is named after its value type and count, so a Gold offer of 3 becomes
            // "Gold3".
            booster.name = offer.valueType.ToString() + offer.count;
            booster.Init(offer.valueType, GetValueSprite(offer.valueType), offer.price, offer.count, offer.boosterType);
        }
    }

    void InitResources(ResourcesOfferInfo[] offers, Transform tab)
    {
        foreach (ResourcesOfferInfo offer in offers)
        {
            ShopResourcesScript resource = Instantiate(resourcesPrefab, tab);
            resource.name = offer.valueType.ToString() + offer.count;
            resource.Init(offer.valueType, GetValueSprite(offer.valueType), offer.price, offer.count, offer.resourceType);
        }
    }

    Sprite GetClassSprite(ItemClass itemClass)
    {
        // Any class other than Bronze or Silver gets the golden background.
        return itemClass == ItemClass.Bronze ? bronzeBack : (itemClass == ItemClass.Silver ? silverBack : goldenBack);
    }

    public Sprite GetValueSprite(ValueType valueType)
    {
        // Any value type other than Gold or Crystal gets the in-app sprite.
        return valueType == ValueType.Gold ? goldSprite : (valueType == ValueType.Crystal ? crystalSprite : inAppSprite);
    }

    /// <summary>
    /// The new keyword hides PopupPanel.OpenPanel(), so a call through a PopupPanel reference runs
    /// the base version, which selects no tab. This version shows every gear row.
    /// </summary>
    public new void OpenPanel()
    {
        ShowItems(null);
    }

    public void OpenPanel(ItemType itemType)
    {
        ShowItems(itemType);
    }

    public void OpenPanel(ShopResourcesType resourceType)
    {
        // Any resource type other than Gold or Energy opens the crystal tab.
        ShowTab(resourceType == ShopResourcesType.Gold ? goldTab : (resourceType == ShopResourcesType.Energy ? energyTab : crystalTab));
    }

    public void OpenBoosterPanel()
    {
        ShowBoosters(true, true, true);
    }

    public void openMedKitPanel()
    {
        ShowBoosters(true, false, false);
    }

    public void openShieldPanel()
    {
        ShowBoosters(false, true, false);
    }

    public void openRagePanel()
    {
        ShowBoosters(false, false, true);
    }

    public void OpenNoAdsPanel()
    {
        ShowTab(noAdsTab);
    }

    void ShowItems(ItemType? itemType)
    {
        foreach (KeyValuePair<ItemType, DoubleItemScript> row in itemRows)
        {
            // A null type shows every row; otherwise only the rows built for that type stay
            // active.
            row.Value.gameObject.SetActive(itemType == null || row.Key == itemType);
        }
        ShowTab(itemsTab);
    }

    void ShowBoosters(bool health, bool shield, bool rage)
    {
        healthGroup.gameObject.SetActive(health);
        shieldGroup.gameObject.SetActive(shield);
        rageGroup.gameObject.SetActive(rage);
        ShowTab(boostersTab);
    }

    void ShowTab(GameObject tab)
    {
        // All six tabs are in this array, so exactly the requested one ends up active.
        foreach (GameObject each in new GameObject[] { itemsTab, boostersTab, goldTab, energyTab, crystalTab, noAdsTab })
        {
            each.SetActive(each == tab);
        }
        // The base method returns early while the panel is showing, so switching tabs on an open
        // shop only swaps the tabs and pushes no second back action.
        base.OpenPanel();
    }

    public ShopItemScript GetItemButton(string id)
    {
        ShopItemScript itemScript;
        // An unknown id gives null instead of throwing.
        return itemButtons.TryGetValue(id, out itemScript) ? itemScript : null;
    }

    public bool canBuyWear()
    {
        return TopPanelController.canBuyWear();
    }
}
