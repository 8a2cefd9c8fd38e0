/*
 * Keeps the stock of three boosters in PlayerPrefs and drives their buttons and counters. Static
 * methods read, add and spend stock. The click handlers spend one unit to trigger the player's
 * effect and start the button cooldown, or open the matching shop panel when none is left.
 * Counters refresh on start and whenever the linked shop popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusController : MonoBehaviour
{
    public CooldownButton HealthButton;
    public CooldownButton PowerButton;
    public CooldownButton ShieldButton;
    public Text healthQuantity;
    public Text powerQuantity;
    public Text shieldQuantity;

    const string HealthBonusKey = "stickman_healtBonus";
    const string ShieldBonusKey = "stickman_shieldBonus";
    const string PowerBonusKey = "stickman_powerBonus";

    public PopupPanel inAppShop;


    void Start()
    {
        if (inAppShop)
        {
            // Purchases made in the shop change the stored counts, so the labels are redrawn when
            // the shop closes.
            inAppShop.onClosePanel.AddListener(() => { UpdateAllQuantities(); });
        }
        UpdateAllQuantities();
    }

    /// <summary>
    /// Maps each of the three booster types to its PlayerPrefs key.
    /// </summary>
    static string GetKeyByType(BoosterType type)
    {
        string key = string.Empty;
        switch (type)
        {
            case BoosterType.Shield:
                key = ShieldBonusKey;
                break;
            case BoosterType.Rage:
                key = PowerBonusKey;
                break;
            case BoosterType.Health:
                key = HealthBonusKey;
                break;
        }
        return key;
    }

    public static int GetBonusQuantity(BoosterType type)
    {
        var key = GetKeyByType(type);
        // A key that has never been written reads as 2, so each booster starts with two before any
        // purchase or use.
        return PlayerPrefs.GetInt(key, 2);
    }

    /// <summary>
    /// Negative amounts are logged and treated as zero; the new total is saved at once and
    /// returned.
    /// </summary>
    public static int AddBonus(BoosterType type, int value)
    {
        if (value < 0)
        {
            Debug.LogError("cannot add negative value");
            value = 0;
        }
        var key = GetKeyByType(type);
        int currentValue = GetBonusQuantity(type);
        currentValue += value;
        PlayerPrefs.SetInt(key, currentValue);
        PlayerPrefs.Save();
        return currentValue;
    }

    public static int RemoveBonus(BoosterType type, int value)
    {
        if (value < 0)
        {
            Debug.LogError("cannot add negative value");
            value = 0;
        }
        var key = GetKeyByType(type);
        int currentValue = GetBonusQuantity(type);
        // Asking to remove more than is held logs an error and returns -1, leaving the stored
        // count unchanged; for example, holding 1 and removing 2.
        if (currentValue < value)
        {
            Debug.LogError("currently you have less bonuses then want remove");
            return -1;
        }
        currentValue -= value;
        PlayerPrefs.SetInt(key, currentValue);
        PlayerPrefs.Save();
        return currentValue;
    }

    public void UpdateHealQuantity()
    {
        var val = GetBonusQuantity(BoosterType.Health);
        // Zero stock shows a plus sign, which matches the click handler: at zero it opens the shop
        // instead.
        if (val > 0)
            healthQuantity.text = val.ToString();
        else
            healthQuantity.text = "+";
    }

    public void UpdatePowerQuantity()
    {
        var val = GetBonusQuantity(BoosterType.Rage);
        if (val > 0)
            powerQuantity.text = val.ToString();
        else
            powerQuantity.text = "+";
    }

    public void UpdateShieldQuantity()
    {
        var val = GetBonusQuantity(BoosterType.Shield);
        if (val > 0)
            shieldQuantity.text = val.ToString();
        else
            shieldQuantity.text = "+";
    }

    public void UpdateAllQuantities()
    {
        UpdateHealQuantity();
        UpdatePowerQuantity();
        UpdateShieldQuantity();
    }

    public void ClickHealBonus()
    {
        // With stock, this heals the player by 15 percent, spends one unit, refreshes the label
        // and starts the cooldown; without stock, it opens the med kit shop panel.
        if (GetBonusQuantity(BoosterType.Health) > 0)
        {
            FightersController.instance.playerRagdollController.HealPercent(15);
            RemoveBonus(BoosterType.Health, 1);
            UpdateHealQuantity();
            HealthButton.StartCount();
        }
        else
        {
            StickmanShopPopup.instance.openMedKitPanel();
        }
    }

    public void ClickPowerBonus()
    {
        if (GetBonusQuantity(BoosterType.Rage) > 0)
        {
            // Rage and shield work by setting a flag on the player's ragdoll controller rather
            // than by applying a direct effect.
            FightersController.instance.playerRagdollController.isRageMode = true;
            RemoveBonus(BoosterType.Rage, 1);
            UpdatePowerQuantity();
            PowerButton.StartCount();
        }
        else
        {
            StickmanShopPopup.instance.openRagePanel();
        }
    }

    public void ClickShieldBonus()
    {
        if (GetBonusQuantity(BoosterType.Shield) > 0)
        {
            FightersController.instance.playerRagdollController.isShield = true;
            RemoveBonus(BoosterType.Shield, 1);
            UpdateShieldQuantity();
            ShieldButton.StartCount();
        }
        else
        {
            StickmanShopPopup.instance.openShieldPanel();
        }
    }

    /// <summary>
    /// The super arm and leg moves use no stock and have no cooldown here; they call the ragdoll
    /// controller directly.
    /// </summary>
    public void ClickSuperArm()
    {
        FightersController.instance.playerRagdollController.startarm();
    }

    public void ClickSuperLeg()
    {
        FightersController.instance.playerRagdollController.startleg();
    }
}
