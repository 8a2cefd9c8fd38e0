using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stat of the equipment screen: its value and its change from the value on entry.
/// </summary>
public class SingleParameterView : MonoBehaviour
{
    public Text valueText;
    public Text changeText;

    public void UpdateParameter(int oldValue, int newValue)
    {
        valueText.text = newValue.ToString();
        int change = newValue - oldValue;
        changeText.text = change > 0 ? "+" + change : (change < 0 ? change.ToString() : string.Empty);
    }
}
