/*
 * Drives the five equipment slot buttons. Clicking a slot opens the shop for that slot's item
 * type. Each button shows a background chosen by the equipped item's class and an icon looked up
 * by item id. Init runs its body once, whether from Start or an earlier caller: it builds a
 * name-to-sprite dictionary, wires the listeners, draws the profile's current equipment, and
 * subscribes to the shop popup's item-click event so each new selection redraws its slot. A null
 * or empty id means an empty slot, which gets a placeholder background and a hidden icon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipmentButtonsController : MonoBehaviour {
    public EquipmentPopupController leftHandPopup;
    public EquipmentPopupController rightHandPopup;
    public EquipmentPopupController headPopup;
    public EquipmentPopupController bodyPopup;
    public EquipmentPopupController legsPopup;

    public EquipmentIconButton leftHandButton;
    public EquipmentIconButton rightHandButton;
    public EquipmentIconButton headButton;
    public EquipmentIconButton bodyButton;
    public EquipmentIconButton legsButton;

    /// <summary>
    /// Raised at the end of every UpdateButtonView with the slot and new item id, which may be null
    /// or empty for an empty slot.
    /// </summary>
    public event Action<BodyPart, string> OnButtonViewUpdated;

    public Sprite rightHandEmptyBack;
    public Sprite leftHandEmptyBack;
    public Sprite chestEmptyBack;
    public Sprite headEmptyBack;
    public Sprite bootsEmptyBack;

    /// <summary>
    /// Backgrounds for filled slots, picked in GetBackSprite by the item's ItemClass.
    /// </summary>
    public Sprite bronzeBack;
    public Sprite silverBack;
    public Sprite goldenBack;

    /// <summary>
    /// Keys are sprite names, so an item's icon is found only if a sprite's name equals its id.
    /// </summary>
    Dictionary<string, Sprite> iconsDictionary;
    public Sprite[] weaponIcons;
    public Sprite[] helmetIcons;
    public Sprite[] shieldIcons;
    public Sprite[] bodyClothIcons;
    public Sprite[] bootsIcons;

    public StickmanShopPopup shopPopup;

    /// <summary>
    /// Lets the dictionary be built once, whether GetIconSprite or Init reaches it first.
    /// </summary>
    bool dictionaryInited = false;

    /// <summary>
    /// Opens the popup for the given slot; a BodyPart value not listed does nothing.
    /// </summary>
    public void OpenPanel(BodyPart bodyPart)
    {
        switch (bodyPart)
        {
            case BodyPart.Head:
                headPopup.OpenPanel();
                break;

            case BodyPart.Chest:
                bodyPopup.OpenPanel();
                break;

            case BodyPart.LeftHand:
                leftHandPopup.OpenPanel();
                break;

            case BodyPart.RightHand:
                rightHandPopup.OpenPanel();
                break;

            case BodyPart.Legs:
                legsPopup.OpenPanel();
                break;
        }
    }

    void InitDictionary()
    {
        if (dictionaryInited)
        {
            return;
        }

        // Capacity is the total across the five arrays, e.g. 10+5+5+5+5 sprites reserve 30
        // entries, so filling it never resizes.
        iconsDictionary = new Dictionary<string, Sprite>(
            weaponIcons.Length +
            helmetIcons.Length +
            shieldIcons.Length +
            bodyClothIcons.Length +
            bootsIcons.Length);
        Sprite[][] arr = { weaponIcons, helmetIcons, shieldIcons, bodyClothIcons, bootsIcons };

        foreach (var icons in arr)
        {
            foreach (var icon in icons)
            {
                try
                {
                    // A repeated name within or across arrays is logged and skipped; the first
                    // sprite with that name keeps the key.
                    iconsDictionary.Add(icon.name, icon);
                }
                catch (ArgumentException)
                {
                    Debug.LogError("Dictionary already contains key " + icon.name);
                }
            }
        }

        dictionaryInited = true;
    }

    void Start()
    {
        Init();
    }

    bool inited = false;
    public void Init()
    {
        if (inited)
        {
            return;
        }
        // Set before any work, so a second call returns at once and listeners are never added
        // twice.
        inited = true;

        InitDictionary();

        // The left hand maps to shields and the right hand to weapons.
        leftHandButton.button.onClick.AddListener(() =>
        {
            StickmanMain.instance.OpenShop(ItemType.Shield);
        });

        rightHandButton.button.onClick.AddListener(() =>
        {
            StickmanMain.instance.OpenShop(ItemType.Weapon);
        });

        headButton.button.onClick.AddListener(() =>
        {
            StickmanMain.instance.OpenShop(ItemType.Helmet);
        });

        bodyButton.button.onClick.AddListener(() =>
        {
            StickmanMain.instance.OpenShop(ItemType.Chestguard);
        });

        legsButton.button.onClick.AddListener(() =>
        {
            StickmanMain.instance.OpenShop(ItemType.Boots);
        });

        UpdateButtonView(BodyPart.LeftHand, PlayerStickmanProfile.LeftHandId);
        UpdateButtonView(BodyPart.RightHand, PlayerStickmanProfile.RightHandId);
        UpdateButtonView(BodyPart.Head, PlayerStickmanProfile.HelmetId);
        UpdateButtonView(BodyPart.Chest, PlayerStickmanProfile.ChestGuardId);
        UpdateButtonView(BodyPart.Legs, PlayerStickmanProfile.BootsId);

        // From here on, a shop item click passes its slot and id to the same UpdateButtonView that
        // drew the initial state.
        shopPopup.OnItemButtonClicked += UpdateButtonView;
    }

    public Sprite GetIconSprite(string id)
    {
        // No lookup for an empty id; the null result makes EquipmentIconButton.ChangeIcon hide the
        // icon.
        if (id == null || id == String.Empty)
        {
            return null;
        }

        // Make sure that dictionary initialized;
        InitDictionary();

        Sprite returnSprite = null;

        try
        {
            // An unknown id is logged and yields null, which also hides the icon.
            returnSprite = iconsDictionary[id];
        }
        catch (KeyNotFoundException)
        {
            Debug.LogError("id " + id + " not found in dictionary");
        }

        return returnSprite;
    }

    Sprite GetBackSprite(string itemID, BodyPart bPart)
    {
        if (itemID == null || itemID == String.Empty)
        {
            // An empty slot gets its own placeholder background; an unlisted BodyPart falls back
            // to the right-hand one.
            switch (bPart)
            {
                case BodyPart.Head:
                    return headEmptyBack;
                case BodyPart.Chest:
                    return chestEmptyBack;
                case BodyPart.Legs:
                    return bootsEmptyBack;
                case BodyPart.RightHand:
                    return rightHandEmptyBack;
                case BodyPart.LeftHand:
                    return leftHandEmptyBack;
                default:
                    return rightHandEmptyBack;
            }
        }

        // For a filled slot the background depends only on the item's class from the XML
        // parameters; a class other than Bronze, Silver or Gold logs an error and returns null.
        var itemParameters = AllXmlParameters.itemsInfo.GetItemParameters(itemID);

        switch (itemParameters.itemClass)
        {
            case ItemClass.Bronze:
                return bronzeBack;

            case ItemClass.Silver:
                return silverBack;

            case ItemClass.Gold:
                return goldenBack;

            default:
                Debug.LogError("Unknown error. Probably unknown ItemClass");
                break;
        }

        return null;
    }

    void UpdateButtonView(BodyPart bodyPart, string newItemID)
    {
        EquipmentIconButton button = null;
        switch (bodyPart)
        {
            case BodyPart.Head:
                button = headButton;
                break;
            case BodyPart.LeftHand:
                button = leftHandButton;
                break;
            case BodyPart.RightHand:
                button = rightHandButton;
                break;
            case BodyPart.Chest:
                button = bodyButton;
                break;
            case BodyPart.Legs:
                button = legsButton;
                break;
            default:
                Debug.LogError("Wrong Body Part");
                break;
        }

        // Background and icon are both derived from the same id, so an empty id gives the
        // placeholder background and a hidden icon together.
        button.ChangeBack(GetBackSprite(newItemID, bodyPart));
        button.ChangeIcon(GetIconSprite(newItemID));

        if (OnButtonViewUpdated != null)
        {
            OnButtonViewUpdated(bodyPart, newItemID);
        }
    }

    public ShopItemScript GetItemButtonByID(BodyPart bodyPart, string itemID)
    {
        // Null or empty ids return null before the shop popup is asked; otherwise the popup finds
        // the button by id alone.
        if (itemID == null || itemID.Equals(String.Empty))
        {
            return null;
        }

        return shopPopup.GetItemButton(itemID);
    }
}
