using System.Collections.Generic;
using UnityEngine;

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
