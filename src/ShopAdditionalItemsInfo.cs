/*
 * Parses the shop's extra offers from XML into one list per group: boosters (health, shield, rage)
 * and resource packs (gold, energy). Parse finds the "data" element and dispatches each child by
 * its element name to CreateBoosterList or CreateResourcesList. Those build one offer struct per
 * grandchild and store the list in the matching field. The getters return new arrays of those
 * structs, and each field stays null until its group element has been parsed.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Object = System.Object;

/// <summary>
/// One purchasable booster pack: how many boosters of which type, and the price in which currency.
/// </summary>
public struct BoosterOfferInfo
{
    public BoosterType boosterType;
    public ValueType valueType;
    public int price;
    public int count;

    public BoosterOfferInfo(BoosterType boosterType, ValueType valueType, int price, int count)
    {
        this.boosterType = boosterType;
        this.valueType = valueType;
        this.price = price;
        this.count = count;
    }

    /// <summary>
    /// Reads the priceType, price and count attributes of one offer element. All three must be
    /// present, and price and count must be integers, or the constructor throws.
    /// </summary>
    public BoosterOfferInfo(XmlNode xml, BoosterType boosterType)
    {
        XmlNode node = null;

        node = xml.Attributes.GetNamedItem("priceType");
        // priceType is one of "gold", "crystal" or "inApp"; any other value is treated as gold.
        switch (node.Value)
        {
            case "gold":
            {
                valueType = ValueType.Gold;
                break;
            }
            case "crystal":
            {
                valueType = ValueType.Crystal;
                break;
            }
            case "inApp":
            {
                valueType = ValueType.InApp;
                break;
            }
            default:
            {
                valueType = ValueType.Gold;
                break;
            }
        }

        node = xml.Attributes.GetNamedItem("price");
        price = int.Parse(node.Value);

        node = xml.Attributes.GetNamedItem("count");
        count = int.Parse(node.Value);

        this.boosterType = boosterType;
    }
}

/// <summary>
/// One purchasable resource pack, with the same price fields as BoosterOfferInfo.
/// </summary>
public struct ResourcesOfferInfo
{
    public ShopResourcesType resourceType;
    public ValueType valueType;
    public int price;
    public int count;

    public ResourcesOfferInfo(ShopResourcesType resourceType, ValueType valueType, int price, int count)
    {
        this.resourceType = resourceType;
        this.valueType = valueType;
        this.price = price;
        this.count = count;
    }

    /// <summary>
    /// Uses the same attribute layout and price-type rules as the BoosterOfferInfo XML constructor.
    /// </summary>
    public ResourcesOfferInfo(ShopResourcesType resourceType, XmlNode xml)
    {
        this.resourceType = resourceType;

        XmlNode node = null;

        node = xml.Attributes.GetNamedItem("priceType");
        switch (node.Value)
        {
            case "gold":
            {
                valueType = ValueType.Gold;
                break;
            }
            case "crystal":
            {
                valueType = ValueType.Crystal;
                break;
            }
            case "inApp":
            {
                valueType = ValueType.InApp;
                break;
            }
            default:
            {
                valueType = ValueType.Gold;
                break;
            }
        }

        node = xml.Attributes.GetNamedItem("price");
        price = int.Parse(node.Value);

        node = xml.Attributes.GetNamedItem("count");
        count = int.Parse(node.Value);
    }
}

public class ShopAdditionalItemsInfo : XmlInfo
{
    /// <summary>
    /// One list per group, each replaced wholesale when its group element is parsed.
    /// </summary>
    private List<BoosterOfferInfo> medicine;
    private List<BoosterOfferInfo> shield;
    private List<BoosterOfferInfo> rage;

    private List<ResourcesOfferInfo> gold;
    private List<ResourcesOfferInfo> energy;

    private ShopAdditionalItemsInfo() : base() { }

    public ShopAdditionalItemsInfo(string assetName) : base(assetName) { }

    public ShopAdditionalItemsInfo(XmlDocument xml) : base(xml) { }

    /// <summary>
    /// Returns a fresh array on each call, so changes to the returned structs do not reach the
    /// stored list. Needs the health group to have been parsed.
    /// </summary>
    public BoosterOfferInfo[] GetAllMedicines()
    {
        return medicine.ToArray();
    }

    public BoosterOfferInfo[] GetAllShields()
    {
        return shield.ToArray();
    }

    public BoosterOfferInfo[] GetAllRages()
    {
        return rage.ToArray();
    }

    /// <summary>
    /// Needs the gold group to have been parsed, and returns a new array on each call.
    /// </summary>
    public ResourcesOfferInfo[] GetAllGoldOffers()
    {
        return gold.ToArray();
    }

    public ResourcesOfferInfo[] GetAllEnergyOffers()
    {
        return energy.ToArray();
    }

    public override void Parse(XmlNode xml)
    {
        base.Parse(xml);
        XmlNode data = null;
        foreach (XmlNode item in xml.ChildNodes)
        {
            if (item.Name.Equals("data"))
            {
                data = item;
                break;
            }
        }

        // Unlike the other info parsers here, this one logs and then aborts with an exception when
        // "data" is missing.
        if (data == null)
        {
            Debug.LogError("Shop Additional Items xml. \"data\" node not found");
            throw new NullReferenceException();
        }

        // Only the five known group names are handled; other child elements are skipped.
        foreach (XmlNode node in data)
        {
            switch (node.Name)
            {
                case "health":
                {
                    CreateBoosterList(BoosterType.Health, node);
                    break;
                }
                case "shield":
                {
                    CreateBoosterList(BoosterType.Shield, node);
                    break;
                }
                case "rage":
                {
                    CreateBoosterList(BoosterType.Rage, node);
                    break;
                }
                case "gold":
                {
                    CreateResourcesList(ShopResourcesType.Gold, node);
                    break;
                }
                case "energy":
                {
                    CreateResourcesList(ShopResourcesType.Energy, node);
                    break;
                }
            }
        }
    }

    private void CreateBoosterList(BoosterType boosterType, XmlNode xmlGroup)
    {
        // Each child of the group element becomes one offer, in document order.
        List<BoosterOfferInfo> boostList = new List<BoosterOfferInfo>(xmlGroup.ChildNodes.Count);
        foreach (XmlNode xmlNode in xmlGroup.ChildNodes)
        {
            BoosterOfferInfo offer = new BoosterOfferInfo(xmlNode, boosterType);
            offer.boosterType = boosterType;
            boostList.Add(offer);
        }

        // Only Health, Rage and Shield have a field here, so a list built for any other booster
        // type is dropped.
        switch (boosterType)
        {
            case BoosterType.Health:
            {
                medicine = boostList;
                break;
            }
            case BoosterType.Rage:
            {
                rage = boostList;
                break;
            }
            case BoosterType.Shield:
            {
                shield = boostList;
                break;
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as CreateBoosterList, for gold and energy packs. A repeated group
    /// element replaces the earlier list.
    /// </summary>
    private void CreateResourcesList(ShopResourcesType resourceType, XmlNode xmlGroup)
    {
        List<ResourcesOfferInfo> resList = new List<ResourcesOfferInfo>(xmlGroup.ChildNodes.Count);
        foreach (XmlNode xmlNode in xmlGroup.ChildNodes)
        {
            ResourcesOfferInfo offer = new ResourcesOfferInfo(resourceType, xmlNode);
            offer.resourceType = resourceType;
            resList.Add(offer);
        }

        switch (resourceType)
        {
            case ShopResourcesType.Energy:
            {
                energy = resList;
                break;
            }
            case ShopResourcesType.Gold:
            {
                gold = resList;
                break;
            }
        }
    }
}
