/*
 * One shop entry for an equipment item. Init sets the icon, the price and the currency art, maps
 * the item type to a body part and wires three buttons. The buy button runs the caller's callback
 * and then tries to wear the item, the info button opens a popup with the item's parameters, and
 * the wear button toggles the item on and off. Wearing is reported through OnWearItem with the
 * body part and the item ID, or with an empty ID when this item is already worn, meaning take it
 * off. UpdateState reads the bought and worn status to set the visible parts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;


public class ShopItemScript : MonoBehaviour
{
    public Image iconBack;
    public Image icon;
    public Text price;
    public Image valueImage;
    public GameObject boughtMark;
    public GameObject priceObject;
    public Button buyButton;
    public Button wearButton;
    public Button infoButton;
    Outline outline;
    

    public string itemID;
    BodyPart bodyPart;

    public event Action<BodyPart, string> OnWearItem;

    bool inited = false;
    UnityAction buyButtonCallback;

    // Use this for initialization 
	public void Init (string itemID, int price, ItemType itemType,  Sprite itemClassSprite, Sprite valueTypeSprite, Sprite itemIcon, UnityAction buttonClickCallback) {
        //картинка обьекта
        iconBack.sprite = itemClassSprite;
        this.itemID = itemID;
        icon.sprite = itemIcon;
        //заменяем картинку монетки, исходя из валюты
        valueImage.sprite = valueTypeSprite;
        //заменяем цену, если покупаем
        this.price.text = price.ToString();

        // Kept so the info popup can offer the same buy action.
        buyButtonCallback = buttonClickCallback;

        //кнопка покупки
        buyButton.onClick.AddListener(buttonClickCallback);
        // This is added after the caller's callback. If that callback marks the item bought,
        // dressItem sees it on the same click and wears the item.
        buyButton.onClick.AddListener(dressItem);
        infoButton.onClick.AddListener(OpenInfoPanel);
        outline = gameObject.GetComponent<Outline>();

        // Any other item type leaves bodyPart at its default value.
        if (itemType == ItemType.Helmet) { bodyPart = BodyPart.Head; }
        else if (itemType == ItemType.Chestguard) { bodyPart = BodyPart.Chest; }
        else if (itemType == ItemType.Boots) { bodyPart = BodyPart.Legs; }
        else if (itemType == ItemType.Weapon) { bodyPart = BodyPart.RightHand; }
        else if (itemType == ItemType.Shield) { bodyPart = BodyPart.LeftHand; }

        wearButton.onClick.AddListener(
            () =>
            {
                // If this body part already holds this itemID, the event gets an empty ID;
                // otherwise it gets this itemID. Unlike dressItem, this path does not check
                // isBought.
                string wearItemID =  PlayerStickmanProfile.GetItemID(bodyPart).Equals(this.itemID) ? string.Empty : this.itemID;
                if (OnWearItem != null) OnWearItem(bodyPart, wearItemID);
            });

        // This runs last because it needs bodyPart and itemID, which are set above.
        UpdateState();
    }

    public void OpenInfoPanel()
    {
        ItemParameters currentItem = AllXmlParameters.itemsInfo.GetItemParameters(itemID);

        MessagePopupManager.ShowShopItemInfoMessage(currentItem, icon.sprite, buyButtonCallback);
    }

    public void dressItem()
    {
        // Only items that ItemsInfo.BuyItem recorded as bought can be worn.
        if (!AllXmlParameters.itemsInfo.GetItemParameters(this.itemID).isBought) return;
        string wearItemID = PlayerStickmanProfile.GetItemID(bodyPart).Equals(this.itemID) ? string.Empty : this.itemID;
        if (OnWearItem != null) OnWearItem(bodyPart, wearItemID);
    }

    public void UpdateState()
	{
        bool isBought = AllXmlParameters.itemsInfo.GetItemParameters(itemID).isBought;

        // A bought item hides its price and buy button and shows the bought mark instead.
        priceObject.SetActive(!isBought);
        buyButton.gameObject.SetActive(!isBought);
        boughtMark.SetActive(isBought);

        // The item worn on its body part gets an outline, and its wear button takes it off; an
        // Outline component is needed on this object.
        if (PlayerStickmanProfile.GetItemID(bodyPart).Equals(itemID))
        {
            wearButton.interactable = true;
            outline.enabled = true;
        }
        else
        {
            gameObject.SetActive(true);
            wearButton.interactable = true;
            outline.enabled = false;
        }
    }
}
