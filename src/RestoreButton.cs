/*
 * Hides itself on builds whose inner ID ends with either of two store suffixes; otherwise,
 * clicking it restores in-app purchases.
 */
using UnityEngine;
using AMConfigsParser;

public class RestoreButton : MonoBehaviour {
    void Start()
    {
        var buildPref = AMParseJsonConfig.GetAMBuildParams();
        if (buildPref.innerID.EndsWith("amazon") || buildPref.innerID.EndsWith("google-play"))
        {
            this.gameObject.SetActive(false);
        }
    }

    public void restore()
    {
        UnityIAPShop.instance.RestorePurchases();
    }
}
