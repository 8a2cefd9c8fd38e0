/*
 * Runs the equipment screen. The player's base parameters for their level, plus the bonuses of the
 * five worn items, give the totals that six parameter views show against the totals at entry. Item
 * picks from the buttons controller go through ChangeItem, which saves the item to the profile,
 * dresses the doll, refreshes the affected buttons and recomputes the totals. When a scene change
 * is requested, the area under avatarFrame is rendered and stored in PlayerPrefs as a base64 PNG,
 * which GetAvatar reads back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EquipmentScene : StickmanMain
{
    /// <summary>
    /// The scene the back action returns to.
    /// </summary>
    public static string LastSceneName = "Menu";
    static string avatar_key = "stickman_avatar_texture";

    RagdollParameters baseStickmanParameters;
    RagdollParameters oldStickmanParameters;
    RagdollParameters newStickmanParameters;

    public SingleParameterView attackView;
    public SingleParameterView defenceView;
    public SingleParameterView rageView;
    public SingleParameterView healthView;
    public SingleParameterView speedView;
    public SingleParameterView blockView;
    public DollViewController dollView;

    public EquipmentButtonsController buttonsController;

    public RectTransform avatarFrame;
    public Image backgroundImage;
    public Image dollFrame;

    string sceneToLoadOnEntry;

    public void playLastPassedLevel()
    {
        // For example, with 4 of 10 levels passed the player starts level 5, and with all 10
        // passed the player starts level 10.
        if (EnergyController.instance.allowPlay)
        {
            // Starts the level after the highest passed one, or the last level once all are passed.
            StickmanLevelManager.currentLevelNumber = Mathf.Min(StickmanLevelManager.GetPassedLevels() + 1, StickmanLevelManager.CountLevels());
            Main.LoadSceneS(gameScene, true);
        }
        else
        {
            MessagePopupManager.ShowNotEnoughEnergyPopup();
        }
    }

    protected override void Start()
    {
        base.Start();
        // Recorded so that LateUpdate can tell when a new scene has been requested.
        sceneToLoadOnEntry = Main.sceneToLoad;
        Main.CreateActionList();
        Main.AddBackAction(() =>
        {
            Main.LoadSceneS(LastSceneName, false);
        });

        baseStickmanParameters = AllXmlParameters.baseParametersInfo.GetBaseParameters(PlayerStickmanProfile.PlayerLevel).baseParameters;
        UpdateNewParameters();
        // The entry totals become the baseline that the views compare against, so old and new
        // start out equal.
        oldStickmanParameters = newStickmanParameters;

        UpdateParameterViews();

        dollView.Init();
        buttonsController.Init();

        // Applies each body part's saved item before subscribing, which dresses the doll and
        // refreshes the buttons; here the old and new IDs are the same.
        foreach (BodyPart e in Enum.GetValues(typeof(BodyPart)))
        {
            ChangeItem(e, PlayerStickmanProfile.GetItemID(e));
        }
        buttonsController.OnButtonViewUpdated += ChangeItem;
    }

    private void ChangeItem(BodyPart bodyPart, string itemID)
    {
        // Read before SetItemID so that the button for the item being replaced can also be
        // refreshed.
        string lastItemID = PlayerStickmanProfile.GetItemID(bodyPart);
		PlayerStickmanProfile.SetItemID(bodyPart, itemID);
		dollView.SetCloth(bodyPart, itemID);
		ShopItemScript b;
		// A change to either hand refreshes the buttons for both the old and new IDs in both hand
		// lists, so buttons for the same item under the other hand also update.
		if (bodyPart == BodyPart.LeftHand || bodyPart == BodyPart.RightHand)
		{
			b = buttonsController.GetItemButtonByID(BodyPart.LeftHand, lastItemID);
			if (b != null)
				b.UpdateState();
			b = buttonsController.GetItemButtonByID(BodyPart.LeftHand, itemID);
			if (b != null)
				b.UpdateState();
			b = buttonsController.GetItemButtonByID(BodyPart.RightHand, lastItemID);
			if (b != null)
				b.UpdateState();
			b = buttonsController.GetItemButtonByID(BodyPart.RightHand, itemID);
			if (b != null)
				b.UpdateState();
		}
		else
		{
			b = buttonsController.GetItemButtonByID(bodyPart, lastItemID);
			if (b != null)
				b.UpdateState();
			b = buttonsController.GetItemButtonByID(bodyPart, itemID);
			if (b != null)
				b.UpdateState();
		}
		UpdateNewParameters();
		UpdateParameterViews();
    }

    private void UpdateNewParameters()
    {
        // Sums the base parameters and the bonuses of the five worn items with the + operator of
        // RagdollParameters.
        newStickmanParameters = baseStickmanParameters
            + AllXmlParameters.itemsInfo.GetItemParameters(PlayerStickmanProfile.HelmetId).bonus;
        newStickmanParameters += AllXmlParameters.itemsInfo.GetItemParameters(PlayerStickmanProfile.LeftHandId).bonus;
        newStickmanParameters += AllXmlParameters.itemsInfo.GetItemParameters(PlayerStickmanProfile.RightHandId).bonus;
        newStickmanParameters += AllXmlParameters.itemsInfo.GetItemParameters(PlayerStickmanProfile.ChestGuardId).bonus;
        newStickmanParameters += AllXmlParameters.itemsInfo.GetItemParameters(PlayerStickmanProfile.BootsId).bonus;
    }

    private void UpdateParameterViews()
    {
        attackView.UpdateParameter(oldStickmanParameters.attack, newStickmanParameters.attack);
        defenceView.UpdateParameter(oldStickmanParameters.defence, newStickmanParameters.defence);
        rageView.UpdateParameter(oldStickmanParameters.rage, newStickmanParameters.rage);
        healthView.UpdateParameter(oldStickmanParameters.maxHealth, newStickmanParameters.maxHealth);
        speedView.UpdateParameter(oldStickmanParameters.maxSpeed, newStickmanParameters.maxSpeed);
        blockView.UpdateParameter(oldStickmanParameters.block, newStickmanParameters.block);
    }

    /// <summary>
    /// Every way out names its scene in Main.sceneToLoad, and the load comes at the frame's end, so
    /// the avatar is taken here while the doll and the camera are still whole.
    /// </summary>
    void LateUpdate()
    {
        if (Main.sceneToLoad != sceneToLoadOnEntry)
        {
            sceneToLoadOnEntry = Main.sceneToLoad;
            MakeAvatar(Camera.main, avatarFrame);
        }
    }

    void MakeAvatar(Camera camera, RectTransform rect)
    {
        Vector3[] corners = new Vector3[4];
        rect.GetWorldCorners(corners);
        // Taking the min and max over the four corners gives an axis-aligned box even if the frame
        // is rotated.
        Vector2 bottomLeft = Vector2.Min(Vector2.Min(Vector2.Min(corners[0], corners[1]), corners[2]), corners[3]);
        Vector2 topRight = Vector2.Max(Vector2.Max(Vector2.Max(corners[0], corners[1]), corners[2]), corners[3]);

        // Converted to screen pixels; the z depth from WorldToScreenPoint is dropped by the
        // Vector2 assignment.
        bottomLeft = camera.WorldToScreenPoint(bottomLeft);
        topRight = camera.WorldToScreenPoint(topRight);

        Rect captureRect = new Rect(bottomLeft, topRight - bottomLeft);

        // The camera renders into a screen-sized texture that is made active, because ReadPixels
        // copies from RenderTexture.active; the capture rect is then read out at its screen
        // position.
        Camera.main.targetTexture = new RenderTexture(Screen.width, Screen.height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
        RenderTexture.active = Camera.main.targetTexture;
        // Width and height are truncated to whole pixels.
        Texture2D tex = new Texture2D((int)captureRect.width, (int)captureRect.height, TextureFormat.ARGB32, false);
        Camera.main.Render();
        tex.ReadPixels(captureRect, 0, 0);
        tex.Apply();
        // Reset so the main camera draws to the screen again; the render texture and the copy go
        // once used.
        Destroy(Camera.main.targetTexture);
        Camera.main.targetTexture = null;
        RenderTexture.active = null;

        SaveAvatar(tex);
        Destroy(tex);
    }

    public static Texture2D GetAvatar()
    {
        // Returns null when nothing has been saved; LoadImage resizes the 2x2 texture to the
        // stored image.
        if (PlayerPrefs.HasKey(avatar_key))
        {
            string tex64 = PlayerPrefs.GetString(avatar_key);
            byte[] data = System.Convert.FromBase64String(tex64);
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(data);
            return tex;
        }
        return null;
    }

    public static void SaveAvatar(Texture2D source)
    {
        byte[] ba = source.EncodeToPNG();
        string tex64 = System.Convert.ToBase64String(ba);
        // Save writes PlayerPrefs to disk now rather than on quit.
        PlayerPrefs.SetString(avatar_key, tex64);
        PlayerPrefs.Save();
    }

    void OnDestroy()
    {
        // Matches the subscription made at the end of Start.
        buttonsController.OnButtonViewUpdated -= ChangeItem;
    }
}
