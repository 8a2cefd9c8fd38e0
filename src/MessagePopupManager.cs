using UnityEngine;

/// <summary>
/// The scene's message popups: the simple message, the in-app result and the purchase progress.
/// </summary>
public class MessagePopupManager : MonoBehaviour
{
    public static MessagePopupManager instance;

    public PurchaceMessagePopup simpleMessagePopup;
    public PurchaceMessagePopup inAppMessagePopup;
    public PopupPanel purchaseProgressPopup;
    public AcceptBuyWindow shopItemInfoWindow;

    void Awake()
    {
        instance = this;
    }

    public static void ShowNotEnoughEnergyPopup()
    {
        instance.simpleMessagePopup.ShowMessage(Localization.GetText("notEnoughEnergy"));
    }

    public static void ShowNotEnoughGoldPopup()
    {
        instance.simpleMessagePopup.ShowMessage(Localization.GetText("notEnoughGold"));
    }

    public static void ShowNotEnoughCrystalPopup()
    {
        instance.simpleMessagePopup.ShowMessage(Localization.GetText("notEnoughCrystal"));
    }

    public static void ShowShopItemInfoMessage(ItemParameters item, Sprite icon, UnityEngine.Events.UnityAction buyCallback)
    {
        AcceptBuyWindow window = instance.shopItemInfoWindow;
        window.Activate(item, icon, StickmanShopPopup.instance.GetValueSprite(item.valueType));
        // The window charges and records the purchase; the shop's callback then finds the item
        // bought and only refreshes its row.
        window.buyButton.onClick.RemoveAllListeners();
        window.buyButton.onClick.AddListener(window.OnBuyClick);
        window.buyButton.onClick.AddListener(buyCallback);
    }
}
