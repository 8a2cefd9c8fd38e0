using UnityEngine;
using UnityEngine.UI;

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
