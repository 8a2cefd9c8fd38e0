/*
 * A shop tile that sells a number of one booster type for gold or crystals. Init sets the price,
 * the count and the currency icon, and hooks the tile's Button to AddBonus; any later Init call
 * only logs a warning. On click, AddBonus compares the player's balance in that currency with the
 * price. If the balance covers it, the boosters are granted and the price is deducted; otherwise
 * the not-enough popup for that currency is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBoosterScript : MonoBehaviour
{
    public Image valueTypeImage;
    public Text priceText;
    public Text countText;
    public BoosterType boosterType;

    private ValueType valueType;
    private int price;
    private int count;

    bool inited = false;

    public void Init(ValueType valueType, Sprite valueTypeSprite, int price, int count, BoosterType boosterType)
    {
        if(inited)
        {
            Debug.LogWarning(name + " shop booster script already inited");
            return;
        }

        inited = true;

        valueTypeImage.sprite = valueTypeSprite;

        this.valueType = valueType;
        this.price = price;
        priceText.text = price.ToString();
        this.count = count;
        // The count is shown with a plus sign, so 3 becomes "+3".
        countText.text = string.Format("+{0}", count);
        this.boosterType = boosterType;

        // The inited guard above keeps this listener from being added more than once.
        GetComponent<Button>().onClick.AddListener(AddBonus);
    }

    void AddBonus()
    {
        // For any other currency, answer stays 0. A positive price then takes the else branch,
        // where no case matches, so the click does nothing.
        int answer = 0;
        switch(valueType)
        {
            case ValueType.Gold:
                answer = PlayerStickmanProfile.Gold;
                break;

            case ValueType.Crystal:
                answer = PlayerStickmanProfile.Crystal;
                break;

            default:
                Debug.Log("Now booster can be bought only for gold or crystals: you try use " + valueType);
                break;
        }
        //Now booster can be bought only for gold or crystals


        if (answer >= price)
        {
            BonusController.AddBonus(boosterType, count);
            switch (valueType)
            {
                case ValueType.Gold:
                    PlayerStickmanProfile.RemoveGold(price);
                    break;
                case ValueType.Crystal:
                    PlayerStickmanProfile.RemoveCrystal(price);
                    break;
            }
        }
        else
        {
            switch (valueType)
            {
                case ValueType.Gold:
                    MessagePopupManager.ShowNotEnoughGoldPopup();
                    break;
                case ValueType.Crystal:
                    MessagePopupManager.ShowNotEnoughCrystalPopup();
                    break;
            }
        }
    }
}
