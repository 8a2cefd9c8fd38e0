/*
 * Shows a purchase confirmation panel for one item and lets the player buy it. Activate fills the
 * icon, currency sprite, price and one row per stat bonus, hides the tabs, and sets the buy button
 * by ownership and balance. OnBuyClick records the purchase, charges the player and closes the
 * panel through Deactivate, which shows the tabs again. Activate must run before OnBuyClick,
 * because the item is stored only there.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcceptBuyWindow : MonoBehaviour 
{
    public Image iconImage;
    public Image value;
    public Text price;

    public GameObject tabs;

    public Slider attackSlider;
    public Slider defenceSlider;
    public Slider healthSlider;
    public Slider rageSlider;
    public Slider blockSlider;
    public Slider speedSlider;

    public Text attackValue;
    public Text defenceValue;
    public Text healthValue;
    public Text rageValue;
    public Text blockValue;
    public Text speedValue;

    public Button buyButton;

    /// <summary>
    /// This is set by Activate and read by OnBuyClick to know which item to buy and what to charge.
    /// </summary>
    private ItemParameters itemParameters;

    public void Activate(ItemParameters itemParameters, Sprite icon, Sprite valueSprite)
    {
        // The tabs stay hidden while the panel is open, and Deactivate turns them back on.
        tabs.SetActive(false);

        this.itemParameters = itemParameters;
        iconImage.sprite = icon;
        value.sprite = valueSprite;
        price.text = itemParameters.price.ToString();

        // A bonus of exactly zero hides the whole row, meaning the slider's parent and everything
        // under it. Any other value shows the row with the slider at that value and a label such
        // as "+5" for an attack bonus of 5. The same pattern repeats for each stat below.
        if (itemParameters.bonus.attack == 0)
        {
            attackSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            attackSlider.transform.parent.gameObject.SetActive(true);

            attackSlider.value = itemParameters.bonus.attack;
            attackValue.text = "+" + itemParameters.bonus.attack;
        }

        if (itemParameters.bonus.defence == 0)
        {
            defenceSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            defenceSlider.transform.parent.gameObject.SetActive(true);

            defenceSlider.value = itemParameters.bonus.defence;
            defenceValue.text = "+" + itemParameters.bonus.defence;
        }

        if (itemParameters.bonus.maxHealth == 0)
        {
            healthSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            healthSlider.transform.parent.gameObject.SetActive(true);

            healthSlider.value = itemParameters.bonus.maxHealth;
            healthValue.text = "+" + itemParameters.bonus.maxHealth;
        }
        
        if (itemParameters.bonus.rage == 0)
        {
            rageSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            rageSlider.transform.parent.gameObject.SetActive(true);

            rageSlider.value = itemParameters.bonus.rage;
            rageValue.text = "+" + itemParameters.bonus.rage;
        }

        if (itemParameters.bonus.block == 0)
        {
            blockSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            blockSlider.transform.parent.gameObject.SetActive(true);

            blockSlider.value = itemParameters.bonus.block;
            blockValue.text = "+" + itemParameters.bonus.block;
        }

        if (itemParameters.bonus.maxSpeed == 0)
        {
            speedSlider.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            speedSlider.transform.parent.gameObject.SetActive(true);

            speedSlider.value = itemParameters.bonus.maxSpeed;
            speedValue.text = "+" + itemParameters.bonus.maxSpeed;
        }

        // An item already bought hides the buy button entirely instead of disabling it.
        if (itemParameters.isBought)
        {
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            buyButton.gameObject.SetActive(true);
        }

        // Only the balance in the item's own currency is checked. For example, with a price of 100
        // in gold and 80 gold, the button is disabled. A valueType that is neither Gold nor
        // Crystal never disables it.
        if ((itemParameters.valueType == ValueType.Gold && PlayerStickmanProfile.Gold < itemParameters.price) ||
            (itemParameters.valueType == ValueType.Crystal && PlayerStickmanProfile.Crystal < itemParameters.price))
        {
            buyButton.interactable = false;
        }
        else
        {
            buyButton.interactable = true;
        }


        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        tabs.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnBuyClick()
    {
        // The purchase is recorded before the currency is removed.
        AllXmlParameters.itemsInfo.BuyItem(itemParameters.id);

        // Any valueType other than Gold is charged as crystals.
        if(itemParameters.valueType == ValueType.Gold)
            PlayerStickmanProfile.RemoveGold(itemParameters.price);
        else
            PlayerStickmanProfile.RemoveCrystal(itemParameters.price);

        // Closing the panel here also brings the tabs back.
        Deactivate();
    }
}
