/*
 * Forwards clicks to the shop's remove-ads button, and destroys itself once banner ads are off or
 * the RemoveAD pref matches a set value.
 */
using UnityEngine;
using UnityEngine.UI;
using AMConfigsParser;

public class RemoveADs : MonoBehaviour {
    public void removeADs()
    {
        StickmanShopPopup.instance.removeAdsButton.button.onClick.Invoke();
    }

    void Update()
    {
        if (AMEvents.Ad.Banner.IsAdDisabled() || PlayerPrefs.GetInt("RemoveAD") == 666)
        {
            Destroy(this.gameObject);
        }
    }
    
}
