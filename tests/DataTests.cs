/*
 * Checks the game data that AllXmlParameters and StickmanLevelManager load from the shipped files:
 * item filtering and sorting, buying, experience levels, shop groups, level themes and star
 * rewards. It also feeds the parsers small inline documents through Doc to check how they fail.
 * Purchases are written to PlayerPrefs and the catalogues are static, so the constructor clears
 * PlayerPrefs and the assembly runs its tests one at a time to keep state from leaking between
 * them.
 */
using System;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's data as AllXmlParameters and StickmanLevelManager load it from the shipped files,
/// and the parsers' error paths on small documents.
/// </summary>
public class DataTests
{
    public DataTests()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// LoadXml throws on malformed text, so every inline document must be well-formed even where a
    /// test is aimed at a parser's error path.
    /// </summary>
    static XmlDocument Doc(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc;
    }

    [Fact]
    public void CatalogueFiltersSortsAndKeepsPurchases()
    {
        ItemParameters[] weapons = AllXmlParameters.itemsInfo.GetAllItems(new[] { ItemType.Weapon });
        Assert.NotEmpty(weapons);
        Assert.All(weapons, w => Assert.Equal(ItemType.Weapon, w.itemType));
        // Gold prices first, each currency by ascending price.
        for (int i = 1; i < weapons.Length; i++)
        {
            // Currency order follows the valueType enum's order; inside one currency, two
            // neighbours priced 50 then 30 would fail this check.
            Assert.True(weapons[i - 1].valueType < weapons[i].valueType
                || (weapons[i - 1].valueType == weapons[i].valueType && weapons[i - 1].price <= weapons[i].price));
        }
        ItemParameters[] all = AllXmlParameters.itemsInfo.GetAllItems(null);
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            Assert.Contains(all, item => item.itemType == type);
        }
        // An empty id gives a record with an empty id instead of throwing, while an unknown id
        // throws; Assert.Throws wants exactly Exception, so a derived exception type would fail
        // here.
        Assert.Equal(string.Empty, AllXmlParameters.itemsInfo.GetItemParameters("").id);
        Assert.Throws<Exception>(() => AllXmlParameters.itemsInfo.GetItemParameters("no_such_item"));

        string id = weapons[0].id;
        Assert.False(AllXmlParameters.itemsInfo.GetItemParameters(id).isBought);
        AllXmlParameters.itemsInfo.BuyItem(id);
        Assert.True(AllXmlParameters.itemsInfo.GetItemParameters(id).isBought);
        // A purchase is kept in PlayerPrefs under "isItemBought_" plus the id, with the value 1.
        Assert.Equal(1, PlayerPrefs.GetInt("isItemBought_" + id));
    }

    [Fact]
    public void ProgressionLevelsByExperience()
    {
        BaseParametersInfo progress = AllXmlParameters.baseParametersInfo;
        // Experience 0 is level 1; the threshold is the expierence of level 2, so one point below
        // it stays at 1, and int.MaxValue caps at level 10.
        Assert.Equal(1, progress.GetLevelNumber(0));
        int second = progress.GetBaseParameters(2).expierence;
        Assert.Equal(1, progress.GetLevelNumber(second - 1));
        Assert.Equal(2, progress.GetLevelNumber(second));
        Assert.Equal(10, progress.GetLevelNumber(int.MaxValue));
        Assert.True(progress.GetBaseParameters(1).baseParameters.maxHealth > 0);
        // Asking for level 11 or level 0 gives a record with level 0 instead of throwing.
        Assert.Equal(0, progress.GetBaseParameters(11).level);
        Assert.Equal(0, progress.GetBaseParameters(0).level);
    }

    [Fact]
    public void ShopOffersOfEachGroup()
    {
        ShopAdditionalItemsInfo shop = AllXmlParameters.shopAdditionalItemsInfo;
        Assert.All(shop.GetAllMedicines(), o => Assert.Equal(BoosterType.Health, o.boosterType));
        Assert.All(shop.GetAllShields(), o => Assert.Equal(BoosterType.Shield, o.boosterType));
        Assert.All(shop.GetAllRages(), o => Assert.Equal(BoosterType.Rage, o.boosterType));
        Assert.All(shop.GetAllGoldOffers(), o => Assert.Equal(ShopResourcesType.Gold, o.resourceType));
        Assert.All(shop.GetAllEnergyOffers(), o => Assert.Equal(ShopResourcesType.Energy, o.resourceType));
        Assert.NotEmpty(shop.GetAllMedicines());
        Assert.NotEmpty(shop.GetAllShields());
        Assert.NotEmpty(shop.GetAllRages());
        Assert.NotEmpty(shop.GetAllEnergyOffers());
        Assert.Contains(shop.GetAllMedicines(), o => o.valueType == ValueType.Crystal && o.price > 0);
    }

    [Fact]
    public void LevelsInThemesAndTheirRewards()
    {
        // Forty levels in four themes of ten: level 10 is still in theme 1, 11 starts theme 2, and
        // 41 lies outside every theme, giving -1.
        Assert.Equal(40, StickmanLevelManager.CountLevels());
        Assert.Equal(4, StickmanLevelManager.CountThemes());
        Assert.Equal(1, StickmanLevelManager.GetThemeNumber(10));
        Assert.Equal(2, StickmanLevelManager.GetThemeNumber(11));
        Assert.Equal(4, StickmanLevelManager.GetThemeNumber(40));
        Assert.Equal(-1, StickmanLevelManager.GetThemeNumber(41));
        Assert.Equal(23, StickmanLevelManager.GetLevelInfo(23).id);
        Assert.NotEmpty(StickmanLevelManager.GetLevelInfo(23).items);
        // Ten levels with three stars each give 30.
        Assert.Equal(30, StickmanLevelManager.CountMaxThemeStars(2));

        LevelInfo level = StickmanLevelManager.GetLevelInfo(1);
        // The array holds four amounts: index 0 is paid on any win and indexes 1 to 3 for each
        // star. For example, going from 2 stars to 3 pays gold[0] plus gold[3].
        int[] gold = level.GetGoldReward();
        Assert.Equal(gold[0] + gold[1] + gold[2] + gold[3], level.GetGoldReward(0, 3));
        // Only the stars not earned before pay again.
        Assert.Equal(gold[0] + gold[3], level.GetGoldReward(2, 3));
        Assert.Equal(gold[0], level.GetGoldReward(3, 1));
        // Zero stars now gives no experience, not even the base part.
        Assert.Equal(0, level.GetExpierenceReward(1, 0));
        // Four stars is out of range and throws.
        Assert.Throws<Exception>(() => level.GetCrystalReward(0, 4));
    }

    [Fact]
    public void ParsersStopOnBadDocuments()
    {
        // Items a, b and c are read in order; a keeps its gold class, and the test expects c,
        // which comes after b, to be unknown afterwards.
        ItemsInfo items = new ItemsInfo(Doc("<items><data><weapon>"
            + "<item id=\"a\" name=\"A\" price=\"g5\" class=\"gold\"/><item id=\"b\" name=\"B\" price=\"x5\"/>"
            + "<item id=\"c\" name=\"C\" price=\"c5\"/></weapon></data></items>"));
        Assert.Equal(ItemClass.Gold, items.GetItemParameters("a").itemClass);
        Assert.Throws<Exception>(() => items.GetItemParameters("c"));

        // The constructor is given a path with no file behind it, and Parse is then called on an
        // inline element directly.
        BaseParametersInfo progress = new BaseParametersInfo("xml/none");
        progress.Parse(Doc("<p><data><level id=\"1\" expierence=\"0\"/><level id=\"3\" expierence=\"5\"/></data></p>").DocumentElement);
        // With levels 1 and 3 but no level 2, experience 10 finds no level and gives -1.
        Assert.Equal(-1, progress.GetLevelNumber(10));

        // A shop document without a data node ends in a NullReferenceException in the constructor,
        // not in a checked error.
        Assert.Throws<NullReferenceException>(() => new ShopAdditionalItemsInfo(Doc("<shop><nodata/></shop>")));
        Assert.Equal(-1, new MyLevelsInfo(Doc("<levels/>")).CountThemes());
    }
}
