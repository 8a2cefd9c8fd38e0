/*
 * Keeps the player's crystals, experience and worn item ids in PlayerPrefs under fixed keys, while
 * gold goes through BaseProfile.instance. Each Add method writes the new total, saves PlayerPrefs
 * where it is used, and then raises its change event with the total read back. Each Remove method
 * calls the matching Add with the amount negated, so no lower bound is applied here. An experience
 * change also compares the player level before and after the write to decide whether OnLevelUp
 * fires.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's purse, experience and worn gear. Gold is BaseProfile's; the rest is kept in
/// PlayerPrefs here. Callers check the balance before they remove.
/// </summary>
public static class PlayerStickmanProfile
{
    const string crystalKey = "stickman_crystal";
    const string expierenceKey = "stickman_expierence";
    /// <summary>
    /// The body part's enum name is appended to this prefix, so the head's item is stored under
    /// "stickman_item_Head".
    /// </summary>
    const string itemKey = "stickman_item_";

    public static event Action<int> OnGoldChanged;
    public static event Action<int> OnCrystalChanged;
    public static event Action<int> OnExpierenceChange;
    public static event Action<int> OnLevelUp;

    public static int Gold
    {
        get { return BaseProfile.instance.gold; }
    }

    public static int Crystal
    {
        get { return PlayerPrefs.GetInt(crystalKey, 0); }
    }

    public static void AddGold(int value)
    {
        BaseProfile.instance.gold += value;
        // The event receives the total read back after the change, not the amount added.
        if (OnGoldChanged != null) OnGoldChanged(Gold);
    }

    public static void RemoveGold(int value)
    {
        // RemoveGold(30) calls AddGold(-30), so 100 gold becomes 70 and OnGoldChanged receives 70.
        AddGold(-value);
    }

    public static void AddCrystal(int value)
    {
        // Crystal is read from PlayerPrefs before the write, so the new total is the stored value
        // plus the amount.
        PlayerPrefs.SetInt(crystalKey, Crystal + value);
        PlayerPrefs.Save();
        if (OnCrystalChanged != null) OnCrystalChanged(Crystal);
    }

    public static void RemoveCrystal(int value)
    {
        AddCrystal(-value);
    }

    public static int currentExpierence
    {
        get { return PlayerPrefs.GetInt(expierenceKey, 0); }
    }

    /// <summary>
    /// The level reached with the current experience.
    /// </summary>
    public static int PlayerLevel
    {
        get { return AllXmlParameters.baseParametersInfo.GetLevelNumber(currentExpierence); }
    }

    public static void AddExpierence(int value)
    {
        // The level has to be read before the write, because PlayerLevel is always derived from
        // the stored experience.
        int oldLevel = PlayerLevel;
        PlayerPrefs.SetInt(expierenceKey, currentExpierence + value);
        PlayerPrefs.Save();
        if (OnExpierenceChange != null) OnExpierenceChange(currentExpierence);
        // Fires at most once per call, with the new level; a jump from level 2 to level 4 raises
        // OnLevelUp(4) only.
        if (PlayerLevel > oldLevel && OnLevelUp != null) OnLevelUp(PlayerLevel);
    }

    public static string LeftHandId { get { return GetItemID(BodyPart.LeftHand); } }
    public static string RightHandId { get { return GetItemID(BodyPart.RightHand); } }
    public static string HelmetId { get { return GetItemID(BodyPart.Head); } }
    public static string ChestGuardId { get { return GetItemID(BodyPart.Chest); } }
    public static string BootsId { get { return GetItemID(BodyPart.Legs); } }

    /// <summary>
    /// The id of the item worn on a body part, "" when none.
    /// </summary>
    public static string GetItemID(BodyPart bodyPart)
    {
        return PlayerPrefs.GetString(itemKey + bodyPart, string.Empty);
    }

    public static void SetItemID(BodyPart bodyPart, string itemID)
    {
        // Null is stored as "", which GetItemID then reports as no item worn.
        PlayerPrefs.SetString(itemKey + bodyPart, itemID ?? string.Empty);
        PlayerPrefs.Save();
    }
}
