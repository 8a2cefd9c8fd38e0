/*
 * Puts a message into a text field and opens its popup panel; whenever that panel opens, all its
 * closed-event listeners are removed.
 */
using UnityEngine;
using UnityEngine.UI;

using DarkTonic.MasterAudio;

using AMEvents;

public class PurchaceMessagePopup : MonoBehaviour {

    public Text message;
    public PopupPanel panel;

    void Awake() {
        panel.onOpenPanel.AddListener(() => {
            panel.onPanelClosed.RemoveAllListeners();
        });
    }
    
    public void ShowMessage(string message) {
        this.message.text = message;
        panel.OpenPanel(false);
    }

    public void showAD() {
    }
}
