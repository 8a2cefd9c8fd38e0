/*
 * Holds one level's parsed data: an id, three reward arrays (experience, gold, crystal) indexed by
 * star, and a list of per-item StickmanParametersInfo entries. Parse reads the reward lists from
 * attributes and the items from a child "items" element. The copy constructor and the array
 * getters hand out copies of the reward arrays, so callers cannot change the stored values. The
 * three star-based reward methods share one formula: element 0 is a base amount, and element i is
 * a bonus earned the first time i stars are reached.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Debug = UnityEngine.Debug;

public class LevelInfo : XmlInfo
{
    private int _id;
    private int[] expierenceReward;
    private int[] goldReward;
    private int[] crystalReward;
    private List<StickmanParametersInfo> _items;
    
    public LevelInfo() { }
    public LevelInfo(string assetName) : base(assetName) { }
    public LevelInfo(XmlDocument xml) : base(xml) { }

    /// <summary>
    /// Reward arrays are copied element by element, while the items list is a new list holding the
    /// same StickmanParametersInfo objects.
    /// </summary>
    public LevelInfo(LevelInfo proto)
    {
        _id = proto.id;
        expierenceReward = CreateArrayCopy(proto.expierenceReward);
        goldReward = CreateArrayCopy(proto.goldReward);
        crystalReward = CreateArrayCopy(proto.crystalReward);
        _items = new List<StickmanParametersInfo>(proto.items);
    }

    public int id
    {
        get { return _id; }
    }

    public int[] GetExpierenceReward()
    {
        return CreateArrayCopy(expierenceReward);
    }
    /// <summary>
    /// Получить количество опыта за выполненное задание
    /// </summary>
    /// <param name="oldStars">Предыдущий уровень звезд на задании</param>
    /// <param name="newStars">Выполненный уровень</param>
    public int GetExpierenceReward(int oldStars, int newStars)
    {
        // Zero new stars earns nothing, not even the base amount.
        if (newStars == 0)
        {
            return 0;
        }
        if (newStars > 0 && newStars <= 3 && oldStars >= 0 && oldStars <= 3)
        {
            // Adds the bonus for each star above oldStars up to newStars. For example, rewards
            // {10, 5, 5, 10} with oldStars 1 and newStars 3 give 10 + 5 + 10 = 25. The base is
            // added whenever newStars is 1 to 3, even if no new star was earned.
            int[] reward = GetExpierenceReward();
            int result = reward[0];
            for (int i = 1; i < reward.Length; i++)
            {
                if (i > oldStars && i <= newStars)
                {
                    result += reward[i];
                }
            }
            return result;
        }
        // Reached when newStars is below 0 or above 3, or when oldStars is outside 0..3.
        throw new Exception("Wrong number of stars: new stars: " + newStars + " old stars: " + oldStars);
    }

    public int[] GetGoldReward()
    {
        return CreateArrayCopy(goldReward);
    }
    /// <summary>
    /// Получить количество золота за выполненное задание
    /// </summary>
    /// <param name="oldStars">Предыдущий уровень звезд на задании</param>
    /// <param name="newStars">Выполненный уровень</param>
    public int GetGoldReward(int oldStars, int newStars)
    {
        if (newStars == 0)
        {
            return 0;
        }
        if (newStars > 0 && newStars <= 3 && oldStars >= 0 && oldStars <= 3)
        {
            // Same rule as the experience reward, applied to the gold array.
            int[] reward = GetGoldReward();
            int result = reward[0];
            for (int i = 1; i < reward.Length; i++)
            {
                if (i > oldStars && i <= newStars)
                {
                    result += reward[i];
                }
            }
            return result;
        }
        throw new Exception("Wrong number of stars: new stars: " + newStars + " old stars: " + oldStars);
    }

    public int[] GetCrystalReward()
    {
        return CreateArrayCopy(crystalReward);
    }
    /// <summary>
    /// Получить количество кристаллов за выполненное задание
    /// </summary>
    /// <param name="oldStars">Предыдущий уровень звезд на задании</param>
    /// <param name="newStars">Выполненный уровень</param>
    public int GetCrystalReward(int oldStars, int newStars)
    {
        if (newStars == 0)
        {
            return 0;
        }
        if (newStars > 0 && newStars <= 3 && oldStars >= 0 && oldStars <= 3)
        {
            // Same rule again, applied to the crystal array.
            int[] reward = GetCrystalReward();
            int result = reward[0];
            for (int i = 1; i < reward.Length; i++)
            {
                if (i > oldStars && i <= newStars)
                {
                    result += reward[i];
                }
            }
            return result;
        }
        throw new Exception("Wrong number of stars: new stars: " + newStars + " old stars: " + oldStars);
    }

    private static int[] CreateArrayCopy(int[] sourceArray)
    {
        // Passes null through, so a level whose rewards were never parsed yields null rather than
        // an empty array.
        if (sourceArray == null)
        {
            return null;
        }
        int[] result = new int[sourceArray.Length];
        Array.Copy(sourceArray, result, sourceArray.Length);
        return result;
    }

    public List<StickmanParametersInfo> items
    {
        get { return _items; }
    }

    public override void Parse(XmlNode xml)
    {
        base.Parse(xml);
        // Attribute names on the level element: id, expReward, goldReward and crystalReward.
        _id = ParseInt(xml.Attributes.GetNamedItem("id"));
        expierenceReward = ParseListInt(xml.Attributes.GetNamedItem("expReward")).ToArray();
        goldReward = ParseListInt(xml.Attributes.GetNamedItem("goldReward")).ToArray();
        crystalReward = ParseListInt(xml.Attributes.GetNamedItem("crystalReward")).ToArray();
        ParseItems(xml);
    }

    private void ParseItems(XmlNode xml)
    {
        _items = new List<StickmanParametersInfo>();
        XmlNode node = null;

        // Ищем путь к предметам для уровней
        foreach (XmlNode item in xml.ChildNodes)
        {
            // There is no break, so if several "items" elements exist the last one is used. With
            // none, the list stays empty.
            if (item.Name == "items")
            {
                node = item;
            }
        }

        if (node != null)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                StickmanParametersInfo info = new StickmanParametersInfo();
                info.Parse(item);
                _items.Add(info);
            }
        }
    }

}
