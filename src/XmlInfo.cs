using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Base of the XML data parsers: loads a TextAsset from Resources (or takes a document) and hands
/// its document element to Parse.
/// </summary>
public class XmlInfo
{
    public XmlInfo() { }

    public XmlInfo(string assetName)
    {
        TextAsset asset = Resources.Load<TextAsset>(assetName);
        if (asset == null)
        {
            Debug.LogError("Xml asset not found: " + assetName);
            return;
        }
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(asset.text);
        Parse(xml.DocumentElement);
    }

    public XmlInfo(XmlDocument xml)
    {
        Parse(xml.DocumentElement);
    }

    public virtual void Parse(XmlNode xml) { }

    /// <summary>
    /// A missing node gives 0.
    /// </summary>
    protected int ParseInt(XmlNode node)
    {
        return node == null ? 0 : int.Parse(node.Value.Trim());
    }

    protected string ParseString(XmlNode node)
    {
        return node == null ? string.Empty : node.Value;
    }

    /// <summary>
    /// Comma-separated integers, e.g. "10,5,5,5"; a missing node gives an empty list.
    /// </summary>
    protected List<int> ParseListInt(XmlNode node)
    {
        List<int> result = new List<int>();
        if (node == null) return result;
        foreach (string part in node.Value.Split(','))
        {
            if (part.Trim().Length > 0) result.Add(int.Parse(part.Trim()));
        }
        return result;
    }
}
