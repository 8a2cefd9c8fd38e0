using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that buys one in-app product: a crystal pack (its crystals) or the removal of ads.
/// </summary>
public class InAppButtonScript : MonoBehaviour
{
    public Button button;
    public string productId;
    public int crystals;
}
