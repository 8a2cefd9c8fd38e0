/*
 * Parses the level list from data/levels in the XML as themes, each holding an ordered run of
 * LevelInfo entries. Level numbers used by the lookup methods are global and 1-based across all
 * themes in document order, and theme numbers are 1-based too. GetThemeNumberByLevel maps a global
 * number to its theme, and GetSingleLevel uses that result before converting the number to a
 * position inside the theme. Parse must run first, since themes stays null until then.
 */
using System.Xml;
using Debug = UnityEngine.Debug;
using System.Collections.Generic;

public class MyLevelsInfo : XmlInfo
{
    private List<List<LevelInfo>> themes;
    
    private MyLevelsInfo() : base() { }
    public MyLevelsInfo(string assetName) : base(assetName) { }
    public MyLevelsInfo(XmlDocument xml) : base(xml) { }

    public override void Parse(XmlNode xml)
    {
        base.Parse(xml);

        XmlNode data = null;
        foreach (XmlNode item in xml.ChildNodes)
        {
            if (item.Name == "data")
            {
                data = item;
                break;
            }
        }
        if (data == null)
        {
            Debug.LogError("\"data\" node is not found");
            return;
        }

        XmlNode node = null;
        foreach (XmlNode item in data.ChildNodes)
        {
            if (item.Name == "levels")
            {
                node = item;
                break;
            }
        }
        if (node == null)
        {
            Debug.LogError("\"levels\" node is not found");
            return;
        }

        // Each child of "levels" becomes a theme and each of its children becomes a level,
        // whatever the element names.
        themes = new List<List<LevelInfo>>();
        List<LevelInfo> currentList = null;
        XmlNodeList themeNodeList = node.ChildNodes;
        foreach (XmlNode item in themeNodeList)
        {
            currentList = new List<LevelInfo>();
            themes.Add(currentList);
            XmlNodeList levelsList = item.ChildNodes;
            foreach (XmlNode level in levelsList)
            {
                LevelInfo info = new LevelInfo();
                info.Parse(level);
                currentList.Add(info);
            }
        }
    }

    public LevelInfo[][] GetAllLevels()
    {
        // Each call builds new arrays, but the LevelInfo objects in them are the stored ones.
        if (themes == null || themes.Count == 0)
        {
            Debug.LogError("Levels non initialized");
            return null;
        }
        LevelInfo[][] result = new LevelInfo[themes.Count][];
        for (int i = 0; i < themes.Count; i++)
        {
            result[i] = themes[i].ToArray();
        }
        return result;
    }

    public LevelInfo[] GetSingleTheme(int themeNumber)
    {
        if (themes == null)
        {
            Debug.LogError("LevelsInfo non initialized");
            return null;
        }
        if (themes.Count == 0)
        {
            Debug.LogError("Theme count = 0");
            return null;
        }
        // themeNumber is 1-based, so valid values run from 1 to the theme count.
        if (themes.Count < themeNumber || themeNumber < 1)
        {
            Debug.LogError("Theme number out of range");
            return null;
        }
        return themes[themeNumber - 1].ToArray();
    }

    public LevelInfo GetSingleLevel(int levelNumber)
    {
        int theme = GetThemeNumberByLevel(levelNumber);
        if (theme < 1)
        {
            return null;
        }
        // Takes off the levels of each earlier theme, e.g. with themes of 10 and 8 levels, level
        // 14 becomes position 4 within theme 2.
        for (int i = 0; i < theme - 1; i++)
        {
            levelNumber -= themes[i].Count;
        }
        // Returns a copy built by the LevelInfo copy constructor, not the stored instance.
        return new LevelInfo(themes[theme - 1][levelNumber - 1]);
    }

    public int GetThemeNumberByLevel(int levelNumber)
    {
        if (themes == null)
        {
            Debug.LogError("LevelsInfo non initialized");
            return -1;
        }
        if (themes.Count == 0)
        {
            Debug.LogError("Theme count = 0");
            return -1;
        }
        int levelCount = 0;
        foreach (List<LevelInfo> theme in themes)
        {
            levelCount += theme.Count;
        }
        // Valid level numbers run from 1 to the total across all themes.
        if (levelNumber < 1 || levelNumber > levelCount)
        {
            Debug.LogError("Level number out of range: " + levelNumber + " max " + levelCount);
            return -1;
        }
        int index = 0;
        // Walks the themes, subtracting each one's size. For example, with themes of 5, 5 and 5
        // and level 11: 11 > 5 leaves 6, 6 > 5 leaves 1, so the result is theme 3.
        while (levelNumber > themes[index].Count)
        {
            levelNumber -= themes[index].Count;
            index++;
        }
        return index + 1;
    }

    public int CountLevels()
    {
        int count = 0;
        // Needs Parse to have built themes.
        foreach (List<LevelInfo> theme in themes)
        {
            count += theme.Count;
        }
        return count;
    }

    public int CountThemes()
    {
        // Returns -1 before Parse has run, and 0 if "levels" had no children.
        if (themes == null)
        {
            Debug.LogError("Levels info not initialized");
            return -1;
        }
        return themes.Count;
    }
}
