/*
 * Runs the top navigation bar: it marks the current scene's button, opens the shop, settings,
 * equipment and home views, and offers a rewarded-video button. Awake's Init chooses sprites and
 * back-button behaviour from the active scene name and subscribes to rewarded-video events, which
 * OnDestroy removes again. Start subscribes to gold and crystal changes to refresh the equip
 * badge. It also starts a coroutine that waits for the shop and settings popups to exist, then
 * hooks their open and close events. Those hooks switch the shop sprite and the current-scene
 * sprite, and the scene sprite turns active again only when neither popup is open.
 */
using AMEvents;

using DarkTonic.MasterAudio;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
public class TopPanelController : MonoBehaviour {

    public UnityEngine.UI.Button backButton;
    public UnityEngine.UI.Button noAdsButton;
    public UnityEngine.UI.Button rewardButton;

    public UnityEngine.UI.Image shopButtonImage;
    public UnityEngine.UI.Image equipmentButtonImage;
    public UnityEngine.UI.Image settingsButtonImage;
    public UnityEngine.UI.Image homebuttonImage;

    public UnityEngine.Sprite homeActiveSprite;
    public UnityEngine.Sprite homeInactiveSprite;
    public UnityEngine.Sprite shopActiveSprite;
    public UnityEngine.Sprite shopInactiveSprite;
    public UnityEngine.Sprite equipmentActiveSprite;
    public UnityEngine.Sprite equipmentInactiveSprite;
    public UnityEngine.Sprite settingsActiveSprite;
    public UnityEngine.Sprite settingsInactiveSprite;
    public UnityEngine.GameObject equipBadge;

    
    /// <summary>
    /// Set only in the Menu and Equipment cases of Init and null in every other scene, which is why
    /// each popup listener checks for null before swapping sprites.
    /// </summary>
    UnityEngine.UI.Image currentSceneImage;
    Sprite currentSceneActiveSprite, currentSceneInactiveSprite;

    void Awake() {
        Init();
    }

    static string lastScene = string.Empty;

    void Init() {

        // Each case matches the scene name exactly, so a renamed scene falls through to the
        // default case.
        switch (SceneManager.GetActiveScene().name) {

            case "Menu":
                homebuttonImage.sprite = homeActiveSprite;
                shopButtonImage.sprite = shopInactiveSprite;
                equipmentButtonImage.sprite = equipmentInactiveSprite;
                settingsButtonImage.sprite = settingsInactiveSprite;
                currentSceneImage = homebuttonImage;
                currentSceneActiveSprite = homeActiveSprite;
                currentSceneInactiveSprite = homeInactiveSprite;
                break;

            case "Equipment":
                homebuttonImage.sprite = homeInactiveSprite;
                shopButtonImage.sprite = shopInactiveSprite;
                equipmentButtonImage.sprite = equipmentActiveSprite;
                // In the Equipment scene its own button is hidden, and EquipmentButtonHandler also
                // returns early there.
                equipmentButtonImage.gameObject.SetActive(false);
                settingsButtonImage.sprite = settingsInactiveSprite;
                currentSceneImage = equipmentButtonImage;
                currentSceneActiveSprite = equipmentActiveSprite;
                currentSceneInactiveSprite = equipmentInactiveSprite;
                backButton.gameObject.SetActive(true);
                // Clears listeners added from script before adding the one that loads Levels, so a
                // click triggers that load only once.
                backButton.onClick.RemoveAllListeners();
                backButton.onClick.AddListener(() => {
                    Main.LoadSceneS("Levels", false);
                });

                // Moves the reward button to x = -390 and keeps its current y.
                rewardButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-390f, rewardButton.GetComponent<RectTransform>().anchoredPosition.y);
                break;

            case "Levels":
                backButton.gameObject.SetActive(false);
                noAdsButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(111f, -75f);
                break;

            case "Game":
                backButton.gameObject.SetActive(true);
                backButton.onClick.AddListener(() => {
                    Main.LoadSceneS("Levels", false);
                });
                break;

            // Every scene button shows its inactive sprite, and currentSceneImage stays null.
            default:
                homebuttonImage.sprite = homeInactiveSprite;
                shopButtonImage.sprite = shopInactiveSprite;
                equipmentButtonImage.sprite = equipmentInactiveSprite;
                settingsButtonImage.sprite = settingsInactiveSprite;
                break;
        }

        // The reward button starts visible only if a video is already loaded; otherwise
        // OnRewardVideoReady shows it later.
        rewardButton.gameObject.SetActive(Ad.RewardedVideo.IsReady());
        Debug.Log("REWARD READY: " + Ad.RewardedVideo.IsReady());
        // These four subscriptions pair with the removals in OnDestroy, so a destroyed panel is
        // not called back.
        Ad.RewardedVideo.Ready += OnRewardVideoReady;
        Ad.RewardedVideo.Closed += OnRewardVideoClosed;
        Ad.RewardedVideo.Success += OnRewardVideoSuccess;
        Ad.RewardedVideo.Impression += OnRewardVideoImpression;
    }


    void OnRewardVideoReady() {
        rewardButton.gameObject.SetActive(true);
        Debug.Log("REWARD READY");
    }

    void OnRewardVideoClosed() {
       
    }

    /// <summary>
    /// The reward argument is ignored, and each successful view grants 1 energy and 5 crystals.
    /// </summary>
    void OnRewardVideoSuccess(int reward) {
        EnergyController.instance.AddEnergy(1);
        PlayerStickmanProfile.AddCrystal(5);
    }

    void OnRewardVideoImpression() {
        
    }

    void OnDestroy() {

        // Removes the profile handlers added in Start as well as the ad handlers added in Init.
        PlayerStickmanProfile.OnGoldChanged -= PlayerStickmanProfile_OnGoldChanged;
        PlayerStickmanProfile.OnCrystalChanged -= PlayerStickmanProfile_OnCrystalChanged;

        Ad.RewardedVideo.Ready -= OnRewardVideoReady;
        Ad.RewardedVideo.Closed -= OnRewardVideoClosed;
        Ad.RewardedVideo.Success -= OnRewardVideoSuccess;
        Ad.RewardedVideo.Impression -= OnRewardVideoImpression;
    }

    public void CrystalButtonHandler() {
        StickmanMain.instance.OpenShop(ShopResourcesType.Crystal);
    }

    public void MoneyButtonHandler() {
        StickmanMain.instance.OpenShop(ShopResourcesType.Gold);
    }

    public void EnergyButtonHandler() {
        StickmanMain.instance.OpenShop(ShopResourcesType.Energy);
    }

    public void RewardButtonHandler() {
        Ad.RewardedVideo.Show();
    }

    public void ShopButtonHandler() {
        if (StickmanMain.instance.IsShopOpened())
            StickmanMain.instance.CloseShop();
        else
            StickmanMain.instance.OpenShop();
    }
    

    public void removeADButtonHandler() {
        StickmanMain.instance.shopPopup.OpenNoAdsPanel();
        // After opening the no-ads panel it invokes that panel's remove-ads click, so the purchase
        // starts without a second tap.
        StickmanMain.instance.shopPopup.removeAdsButton.button.onClick.Invoke();
    }

    public void EquipmentButtonHandler() {
        if (SceneManager.GetActiveScene().name.Equals("Equipment"))
            return;

        Main.LoadSceneS("Equipment", true);
    }

    public void SettingsButtonHandler() {
        if (StickmanMain.instance.IsSettingsOpened())
            StickmanMain.instance.CloseSettings();
        else
            StickmanMain.instance.OpenSettings();
    }

    public void HomeButtonHandler() {
        // In Menu it closes both popups and re-marks Home instead of reloading the scene.
        if (SceneManager.GetActiveScene().name.Equals("Menu")) {
            StickmanMain.instance.CloseSettings();
            StickmanMain.instance.CloseShop();
            homebuttonImage.sprite = homeActiveSprite;
        } else {
            Main.LoadSceneS("Menu", false);
        }
    }

   
    void Start() {
        showEquipBadge();
        PlayerStickmanProfile.OnGoldChanged += PlayerStickmanProfile_OnGoldChanged;
        PlayerStickmanProfile.OnCrystalChanged += PlayerStickmanProfile_OnCrystalChanged;
		// The popup hooks are added by a coroutine because the shop and settings popups may not
		// exist yet during Start.
		StartCoroutine (AddPopupListeners());
	}

    void PlayerStickmanProfile_OnGoldChanged(int obj) {
        showEquipBadge();
        Debug.Log("VALUE CHANGED");
    }

    void PlayerStickmanProfile_OnCrystalChanged(int obj) {
        showEquipBadge();
        Debug.Log("VALUE CHANGED");
        // The badge is refreshed now and again half a second later; Invoke finds the method by its
        // name string, so renaming showEquipBadge would break the delayed call.
        Invoke("showEquipBadge",0.5f);
    }

    public void showEquipBadge() {
        equipBadge.SetActive(canBuyWear());
    }

    /// <summary>
    /// Returns true at the first unbought weapon, shield, chestguard, helmet or boots item that the
    /// matching currency can pay for, and false if there is none.
    /// </summary>
    public static bool canBuyWear() {
        ItemParameters[] items = AllXmlParameters.itemsInfo.GetAllItems(new ItemType[] { ItemType.Weapon, ItemType.Shield, ItemType.Chestguard, ItemType.Helmet, ItemType.Boots }, true, true);

        foreach (var item in items) {
            // A bought item is the one ItemsInfo.BuyItem recorded.
            if (!item.isBought) {
                // The comparison is strictly greater: with Gold 100, a Gold item priced 100 does
                // not count, but one priced 99 does.
                if ((PlayerStickmanProfile.Gold > item.price && item.valueType == ValueType.Gold)
                || (PlayerStickmanProfile.Crystal > item.price && item.valueType == ValueType.Crystal)) {
                    return true;
                }
            }
        }

        return false;
    }

	IEnumerator AddPopupListeners(){
		// Polls once per frame until both the shop instance and the settings popup are set.
		while (StickmanShopPopup.instance == null || StickmanMain.instance.settingsPopup == null) {
			yield return null;
		}

		// When the shop opens, the shop button shows as active and the current scene's button
		// shows as inactive.
		StickmanShopPopup.instance.GetComponent<PopupPanel> ().onOpenPanel.AddListener (() => {
			shopButtonImage.sprite = shopActiveSprite;
			if(currentSceneImage != null)
				currentSceneImage.sprite = currentSceneInactiveSprite;
		});
		StickmanShopPopup.instance.GetComponent<PopupPanel> ().onClosePanel.AddListener (() => {
			shopButtonImage.sprite = shopInactiveSprite;
			// The scene button turns active again only if settings is not also open.
			if(currentSceneImage != null && !StickmanMain.instance.IsSettingsOpened())
				currentSceneImage.sprite = currentSceneActiveSprite;
		});

		StickmanMain.instance.settingsPopup.GetComponent<PopupPanel> ().onOpenPanel.AddListener (() => {
			if(currentSceneImage != null)
				currentSceneImage.sprite = currentSceneInactiveSprite;
		});
		StickmanMain.instance.settingsPopup.GetComponent<PopupPanel> ().onClosePanel.AddListener (() => {
			// Mirrors the shop rule: the scene button is restored only if the shop is not open.
			if(currentSceneImage != null && !StickmanMain.instance.IsShopOpened())
				currentSceneImage.sprite = currentSceneActiveSprite;
		});
		
	}

	/// <summary>
	/// Hides the whole panel object.
	/// </summary>
	public void HideTopPanel() {
		gameObject.SetActive (false);
	}

	public void ShowTopPanel() {
		gameObject.SetActive (true);
	}
}
