/*
 * Shows equipped items on a paper-doll view by swapping sprites on per-slot Images. Init gathers
 * every sprite array into one dictionary keyed by sprite name. SetCloth uses that dictionary to
 * turn an item id into a sprite, and an empty, null or unknown id hides the slot. For the left
 * hand, the item's type from the shared XML items data decides whether the weapon image or the
 * shield image shows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DollViewController : MonoBehaviour
{
    public Image helmetImage;
    public Image leftWeaponImage;
    public Image rightWeaponImage;
    public Image shieldImage;
    public Image clothImage;
    public Image bootsImage;

    public Sprite[] allWeapons;
    public Sprite[] allHelmets;
    public Sprite[] allShields;
    public Sprite[] allBoots;
    public Sprite[] allBodyCloth;

    /// <summary>
    /// Maps an item id to its sprite, so an item's id must equal its sprite asset's name.
    /// </summary>
    private Dictionary<string, Sprite> spritesDictionary;

    bool inited = false;

    public void Init()
    {
        if (inited) return;
        inited = true;
        // The capacity is only a starting size; the dictionary grows to hold all five arrays.
        spritesDictionary = new Dictionary<string, Sprite>(allWeapons.Length);
        TryAddSpritesToDictionary(spritesDictionary, allWeapons);
        TryAddSpritesToDictionary(spritesDictionary, allBoots);
        TryAddSpritesToDictionary(spritesDictionary, allBodyCloth);
        TryAddSpritesToDictionary(spritesDictionary, allHelmets);
        TryAddSpritesToDictionary(spritesDictionary, allShields);
    }

    /// <summary>
    /// Adds each sprite under its name; a repeated name is logged and the first sprite is kept.
    /// </summary>
    void TryAddSpritesToDictionary(Dictionary<string, Sprite> dictionary, Sprite[] sprites)
    {
        foreach (var sprite in sprites)
        {
            try
            {
                dictionary.Add(sprite.name, sprite);
            }
            catch (System.ArgumentException)
            {
                Debug.LogError(string.Format("Dictionary already contains id \"{0}\"", sprite.name));
            }
        }
    }

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Sets the cloth.
    /// </summary>
    /// <param name="bodyPart">Body part.</param>
    /// <param name="itemID">ItemID, set empty value, to hide image.</param>
    public void SetCloth(BodyPart bodyPart, string itemID)
    {
        // Init is guarded by a flag, so calling it here as well as in Awake does the work only
        // once, even if SetCloth runs first.
        Init();

        Sprite sprite = null;
        try
        {
            // An unknown id is logged and leaves sprite null, which falls through to hiding the
            // slot.
            if (itemID != null && itemID != string.Empty)
                sprite = spritesDictionary[itemID];
        }
        catch(System.Collections.Generic.KeyNotFoundException)
        {
            Debug.LogError("id \"" + itemID + "\" not found in dictionary");
        }
        
        if (sprite != null)
        {
            switch (bodyPart)
            {
                case BodyPart.Head:
                    helmetImage.enabled = true;
                    helmetImage.sprite = sprite;
                    break;
                case BodyPart.Chest:
                    clothImage.enabled = true;
                    clothImage.sprite = sprite;
                    break;
                case BodyPart.LeftHand:
                    // Weapons and shields share the left hand, so showing one hides the other.
                    if (AllXmlParameters.itemsInfo.GetItemParameters(itemID).itemType == ItemType.Weapon)
                    {
                        shieldImage.enabled = false;
                        leftWeaponImage.enabled = true;
                        leftWeaponImage.sprite = sprite;
                    }
                    else
                    {
                        shieldImage.enabled = true;
                        leftWeaponImage.enabled = false;
                        shieldImage.sprite = sprite;
                    }
                    break;
                case BodyPart.RightHand:
                    rightWeaponImage.enabled = true;
                    rightWeaponImage.sprite = sprite;
                    break;
                case BodyPart.Legs:
                    bootsImage.enabled = true;
                    bootsImage.sprite = sprite;
                    break;
            }
        }
        else
        {
            // With no sprite, the slot is hidden; the left hand hides both its weapon image and
            // its shield image.
            switch (bodyPart)
            {
                case BodyPart.Head:
                    helmetImage.enabled = false;
                    break;
                case BodyPart.Chest:
                    clothImage.enabled = false;
                    break;
                case BodyPart.LeftHand:
                    leftWeaponImage.enabled = false;
                    shieldImage.enabled = false;
                    break;
                case BodyPart.RightHand:
                    rightWeaponImage.enabled = false;
                    break;
                case BodyPart.Legs:
                    bootsImage.enabled = false;
                    break;
            }
        }
    }
}
