/*
 * Keeps a Text showing PlayerStickmanProfile.Gold, refreshes it on each OnGoldChanged event and
 * unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldLabel : MonoBehaviour 
{
    private Text label;
    private bool isInited;

    void Awake()
    {
        Init();
        ChangeLabel(PlayerStickmanProfile.Gold);
    }

    private void Init()
    {
        // Guards against subscribing to the profile event a second time.
        if (isInited)
        {
            Debug.LogWarning("Script already inited");
            return;
        }
        this.isInited = true;
        this.label = GetComponent<Text>();
        this.ChangeLabel(PlayerStickmanProfile.Gold);
        PlayerStickmanProfile.OnGoldChanged += ChangeLabel;
    }

    private void ChangeLabel(int value)
    {
        if (!isInited)
        {
            Init();
        }
        label.text = value.ToString(); 
    }

    void OnDestroy()
    {
        // Without this, the profile's event would keep holding this handler after the object is
        // gone.
        PlayerStickmanProfile.OnGoldChanged -= ChangeLabel;
    }
}
