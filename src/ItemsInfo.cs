/*
 * Loads the shop item catalogue from XML into a dictionary keyed by item id, and serves lookups,
 * filtered and sorted lists, and icon paths from it. Parse must run before any other member, since
 * it is the only place allItems is created. It finds the "data" element, treats each child as an
 * item-type group and each grandchild as one item. GetAllItems filters by type and orders its
 * results with the nested price comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

public class ItemsInfo : XmlInfo
{
    public const string itemIDKey   = "id";
    public const string itemNameKey = "name";
    public const string priceKey    = "price";
    public const string classKey    = "class";

    /// <summary>
    /// Created only in Parse, so the lookup methods need Parse to have run first.
    /// </summary>
    private Dictionary<string, ItemParameters> allItems;

    private ItemsInfo() : base() { }

    public ItemsInfo(string assetName) : base(assetName) { }

    public ItemsInfo(XmlDocument xml) : base(xml) { }

    public ItemParameters GetItemParameters(string id)
    {
        // A null or empty id maps to the default parameters instead of a lookup. A non-empty id
        // that is not in the catalogue throws.
        if (id == null || id.Equals(string.Empty))
        {
            return ItemParameters.GetDefaultItemParameters();
        }
        if (allItems.ContainsKey(id))
        {
            return allItems[id];
        }
        throw new Exception("Wrong Item ID: " + id);
    }

    public void BuyItem(string id)
    {
        if (allItems.ContainsKey(id))
        {
            allItems[id].BuyItem();
        }
        else
        {
            Debug.LogError("WrongItemID");
        }
    }

    public ItemParameters[] GetAllItems(ItemType[] types, bool sortByPrice = true, bool sortByTypes = true)
    {
        // A null or empty filter means every ItemType value, so GetAllItems(null) returns the
        // whole catalogue.
        if (types == null || types.Length == 0)
        {
            types = (ItemType[]) Enum.GetValues(typeof (ItemType));
        }
        List<ItemType> usedTypes = new List<ItemType>(types);

        List<ItemParameters> result = new List<ItemParameters>(allItems.Count);
        foreach (var item in allItems.Values)
        {
            if (usedTypes.Contains(item.itemType))
            {
                result.Add(item);
            }
        }

        // Without sorting, the order follows the dictionary's enumeration. sortByTypes has effect
        // only when sortByPrice is true.
        if (sortByPrice)
        {
            ItemPriceComparer comparer = new ItemPriceComparer(sortByTypes);
            result.Sort(comparer);
        }

        return result.ToArray();
    }

    public override void Parse(XmlNode xml)
    {
        base.Parse(xml);

        XmlNode node = null;

        foreach (XmlNode item in xml.ChildNodes)
        {
            if (item.Name == "data")
            {
                node = item;
                break;
            }
        }

        if (node == null)
        {
            Debug.LogError("Error! Can't find \"data\" node!");
            return;
        }

        string itemId = null;
        int itemPrice = 0;

        // A fresh dictionary on each Parse drops items from any earlier parse. A repeated item id
        // makes Add throw.
        allItems = new Dictionary<string, ItemParameters>();

        foreach (XmlNode currType in node.ChildNodes)
        {
            // Group element names are matched against lowercased ItemType names, so an element
            // named "weapon" matches Weapon. A name that matches none leaves the default Weapon.
            ItemType currentType = ItemType.Weapon;
            foreach (ItemType type in Enum.GetValues(typeof (ItemType)))
            {
                if (type.ToString().ToLower().Equals(currType.Name))
                {
                    currentType = type;
                    break;
                }
            }
            foreach (XmlNode item in currType.ChildNodes)
            {
                XmlAttributeCollection att = item.Attributes;
                itemId = ParseString(att.GetNamedItem(itemIDKey));
                string priceString = ParseString(att.GetNamedItem(priceKey));
                // The price attribute is a one-letter currency code followed by the amount: "g150"
                // gives 150 Gold and "c20" gives 20 Crystal.
                ValueType valueType = ValueType.Crystal;
                if (priceString[0] == 'g')
                {
                    valueType = ValueType.Gold;
                }
                else if (priceString[0] == 'c')
                {
                    valueType = ValueType.Crystal;
                }
                else
                {
                    Debug.LogError("Wrong price code in xml/Items. Item ID = " + itemId);
                    // Any other code stops the whole parse here, leaving only the items added so
                    // far.
                    return;
                }
                
                itemPrice = int.Parse(priceString.Substring(1));

                allItems.Add(itemId, new ItemParameters(itemId, ParseString(att.GetNamedItem(itemNameKey)), itemPrice, valueType,
                    currentType, ParseItemClass(att.GetNamedItem(classKey)), ParseRagdollParameters(item)));
            }
        }
    }

    private ItemClass ParseItemClass(XmlNode attribute)
    {
        if (attribute != null)
        {
            foreach (ItemClass value in Enum.GetValues(typeof(ItemClass)))
            {
                // Uses the same lowercase-name rule as item types. An unmatched or absent class
                // attribute logs an error and falls back to Bronze.
                if (value.ToString().ToLower().Equals(attribute.Value))
                {
                    return value;
                }
            }
            Debug.LogError("Parse Error! Attribute has wrong value");
            return ItemClass.Bronze;
        }
        Debug.LogError("Parse Error! attribute is null");
        return ItemClass.Bronze;
    }

    private RagdollParameters ParseRagdollParameters(XmlNode node)
    {
        // Each of the six stat attributes is optional and counts as 0 when absent.
        XmlNode item = node.Attributes.GetNamedItem("attack");
        int attack = item == null ? 0 : ParseInt(item);
        item = node.Attributes.GetNamedItem("defence");
        int defence = item == null ? 0 : ParseInt(item);
        item = node.Attributes.GetNamedItem("maxHealth");
        int maxHealth = item == null ? 0 : ParseInt(item);
        item = node.Attributes.GetNamedItem("rage");
        int rage = item == null ? 0 : ParseInt(item);
        item = node.Attributes.GetNamedItem("block");
        int block = item == null ? 0 : ParseInt(item);
        item = node.Attributes.GetNamedItem("maxSpeed");
        int maxSpeed = item == null ? 0 : ParseInt(item);
        return new RagdollParameters(attack, defence, maxHealth, rage, block, maxSpeed);
    }

    public string GetIconPath(ItemParameters itemParameters)
    {
        // Builds a resource path from the type's enum name and the id, e.g.
        // "img/ShopIcons/Weapon/<id>" for a weapon.
        return string.Format("img/ShopIcons/{0}/{1}", itemParameters.itemType.ToString(), itemParameters.id);
    }

    private class ItemPriceComparer : IComparer<ItemParameters>
    {
        private bool useTypeInCompare;

        public ItemPriceComparer(bool compareByType)
        {
            useTypeInCompare = compareByType;
        }

        /// <summary>
        /// Orders by type (when enabled), then by currency, then by ascending price, each compared
        /// by its underlying integer value.
        /// </summary>
        public int Compare(ItemParameters x, ItemParameters y)
        {
            if (useTypeInCompare && x.itemType != y.itemType)
            {
                return (int) x.itemType - (int) y.itemType;
            }
            if (x.valueType != y.valueType)
            {
                return (int) x.valueType - (int) y.valueType;
            }
            return x.price - y.price;
        }
    }
}
