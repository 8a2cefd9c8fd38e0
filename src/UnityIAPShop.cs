using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through the app store: crystal packs and the removal of ads. A click shows the
/// progress popup while the store answers, then the result in the message popup.
/// </summary>
public class UnityIAPShop
{
    public const string removeAdsKey = "RemoveAD";
    public const int removeAdsValue = 666;

    private static UnityIAPShop _instance;
    public static UnityIAPShop instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UnityIAPShop();
            }
            return _instance;
        }
    }

    private PurchaceMessagePopup messagePopup;
    private PopupPanel progressPopup;
    private string removeAdsProduct;

    public void InitShopPopup(StickmanShopPopup shopPopup, InAppButtonScript[] crystalButtons, InAppButtonScript[] otherButtons,
        PurchaceMessagePopup messagePopup, PopupPanel progressPopup, RestoreButton restoreButton)
    {
        this.messagePopup = messagePopup;
        this.progressPopup = progressPopup;
        foreach (InAppButtonScript crystalButton in crystalButtons)
        {
            InAppButtonScript pack = crystalButton;
            pack.button.onClick.AddListener(() => Buy(pack.productId, () => PlayerStickmanProfile.AddCrystal(pack.crystals)));
        }
        // The other products remove the ads.
        foreach (InAppButtonScript otherButton in otherButtons)
        {
            removeAdsProduct = otherButton.productId;
            otherButton.button.onClick.AddListener(() => Buy(removeAdsProduct, RemoveAds));
        }
        restoreButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(restoreButton.restore);
    }

    void Buy(string productId, System.Action onPaid)
    {
        progressPopup.OpenPanel(false);
        AppStore.Purchase(productId, (product, paid) =>
        {
            progressPopup.ClosePanel();
            if (paid)
            {
                onPaid();
            }
            messagePopup.ShowMessage(Localization.GetText(paid ? "purchaseSuccess" : "purchaseFailed"));
        });
    }

    static void RemoveAds()
    {
        PlayerPrefs.SetInt(removeAdsKey, removeAdsValue);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Applies again what the store restores: the removal of ads (crystal packs are spent).
    /// </summary>
    public void RestorePurchases()
    {
        AppStore.RestorePurchases(products =>
        {
            foreach (string product in products)
            {
                if (product == removeAdsProduct)
                {
                    RemoveAds();
                }
            }
            messagePopup.ShowMessage(Localization.GetText("restoreDone"));
        });
    }
}
