/*
 * Runs one shop button that sells a fixed count of gold, crystals or energy for a price in gold or
 * crystals. Init fills the icon and texts and hooks up the button once. A click checks the
 * player's balance, takes the price from PlayerStickmanProfile, then grants the resource; when
 * money is short, a popup for that currency is shown instead. Items priced as in-app are only
 * displayed, and a click on them does nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopResourcesScript : MonoBehaviour {
    public Image valueTypeImage;
    public Text priceText;
    public Text countText;
    public ShopResourcesType resourceType;

    private ValueType valueType;
    private int price;
    private int count;

    private bool inited = false;

    public void Init(ValueType valueType, Sprite valueTypeSprite, int price, int count, ShopResourcesType resourceType) {
        // A second Init is ignored with a warning, so the click listener is never added twice.
        if (inited) {
            Debug.LogWarning(name + " shop resources script already inited");
            return;
        }
        inited = true;
        valueTypeImage.sprite = valueTypeSprite;

        this.valueType = valueType;

        this.price = price;
        // In-app prices get a dollar prefix, so price 5 shows "$ 5"; other currencies show the
        // bare number.
        priceText.text = string.Format("{0}{1}", valueType == ValueType.InApp ? "$ " : string.Empty, price);

        this.count = count;
        countText.text = string.Format("+{0}", count);

        this.resourceType = resourceType;

        GetComponent<Button>().onClick.AddListener(BuyResource);

    }

    private void BuyResource() {
        if (valueType != ValueType.InApp) {
            if (CheckIsEnoughMoney()) {
                // Payment comes before the grant, and both run only after the balance check has
                // passed.
                PayMoney();
                TakeResource();
            } else {
                switch (valueType) {
                    case ValueType.Gold:
                        MessagePopupManager.ShowNotEnoughGoldPopup();
                        break;
                    case ValueType.Crystal:
                        MessagePopupManager.ShowNotEnoughCrystalPopup();
                        break;
                    default:
                        break;
                }
                
            }
        }
    }

    private bool CheckIsEnoughMoney() {
        // Starts below any real balance, so for a currency without a case the check fails for
        // every price of zero or more.
        int playersMoney = -1;
        switch (valueType) {
            case ValueType.Gold:
                playersMoney = PlayerStickmanProfile.Gold;
                break;
            case ValueType.Crystal:
                playersMoney = PlayerStickmanProfile.Crystal;
                break;
            default:
                Debug.Log("Now booster can be bought only for gold or crystals: you try use " + valueType.ToString());
                break;
        }
        // An equal balance is enough: 100 gold buys an item priced 100.
        return price <= playersMoney;
    }

    private void PayMoney() {
        switch (valueType) {
            case ValueType.Gold:
                PlayerStickmanProfile.RemoveGold(price);
                break;
            case ValueType.Crystal:
                PlayerStickmanProfile.RemoveCrystal(price);
                break;
            default:
                break;
        }
    }

    private void TakeResource() {
        switch (resourceType) {
            case ShopResourcesType.Gold:
                PlayerStickmanProfile.AddGold(count);
                break;
            case ShopResourcesType.Crystal:
                PlayerStickmanProfile.AddCrystal(count);
                break;
            case ShopResourcesType.Energy:
                EnergyController.instance.AddEnergy(count);
                break;
            default:
                break;
        }
    }

}
