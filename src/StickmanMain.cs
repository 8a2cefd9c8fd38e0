/*
 * Scene controller that extends Main with the settings and shop popups and the top panel. Each
 * Open method also closes the other popup. Start initialises the shop popup before handing its
 * purchase buttons to the in-app purchase shop.
 */
using UnityEngine;

public class StickmanMain : Main
{
    /// <summary>
    /// Static, so it survives scene loads; it is true only until the first StickmanMain finishes
    /// Start.
    /// </summary>
    private static bool isFirstScene = true;

    public SettingsPopup settingsPopup;
    public StickmanShopPopup shopPopup;
    public TopPanelController topPanel;

    /// <summary>
    /// Casts the shared Main instance, so it assumes that instance is a StickmanMain. Returns null
    /// when no Main exists.
    /// </summary>
    public static new StickmanMain instance
    {
        get
        {
            if (Main.instance != null)
            {
                return (StickmanMain) Main.instance;
            }
            return null;
        }
    }

    public void OpenSettings()
    {
        shopPopup.ClosePanel();
        settingsPopup.OpenPanel();
    }

    public void OpenShop()
    {
        shopPopup.OpenPanel();
        settingsPopup.ClosePanel();
    }

    public void OpenShop(ItemType itemType)
    {
        shopPopup.OpenPanel(itemType);
        settingsPopup.ClosePanel();
    }

    public void OpenShop(ShopResourcesType resourceType)
    {
        shopPopup.OpenPanel(resourceType);
        settingsPopup.ClosePanel();
    }

    public void OpenBoosterShop()
    {
        shopPopup.OpenBoosterPanel();
        settingsPopup.ClosePanel();
    }

    public void CloseShop()
    {
        shopPopup.GetComponent<PopupPanel>().ClosePanel();
    }

    public void CloseSettings()
    {
        settingsPopup.ClosePanel();
    }

    public bool IsShopOpened()
    {
        return shopPopup.GetComponent<PopupPanel>().isShowing;
    }

    public bool IsSettingsOpened()
    {
        return settingsPopup.GetComponent<PopupPanel>().isShowing;
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // Init runs before the shop popup's buttons are passed to the purchase shop below.
        shopPopup.Init();

        CheckBuildParams();

        UnityIAPShop.instance.InitShopPopup(
            shopPopup,
            shopPopup.allCrystalScript,
            new InAppButtonScript[]
            {
                shopPopup.removeAdsButton
            },
            MessagePopupManager.instance.inAppMessagePopup,
            MessagePopupManager.instance.purchaseProgressPopup,
            shopPopup.restorePurchaseButton);

        isFirstScene = false;
    }
}
