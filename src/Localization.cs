using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's strings, read once from the "strings" resource (one "key=value" a line). An unknown
/// key gives the key back.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> texts;

    public static string GetText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>("strings");
            if (asset != null)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    int split = line.IndexOf('=');
                    if (split > 0) texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}

/// <summary>
/// Writes the text of its key into the Text on its object.
/// </summary>
public class Localize : MonoBehaviour
{
    public string key;

    public void LocalizeText()
    {
        GetComponent<Text>().text = Localization.GetText(key);
    }
}
