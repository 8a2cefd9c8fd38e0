/*
 * StickmanPart adds the given StickmanMain type to the caller's inactive root and builds the
 * pieces every such scene shares, filling main's fields as it goes. The order matters: the shop is
 * built before the message popups, which search it for their item info window, and the top panel
 * binds its buttons to its own handlers. Music is built as a separate root object outside the
 * scene root, so it wakes before the scene does. Most popups start inactive, while the top panel
 * starts active under the root.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// What every StickmanMain scene holds: its StickmanMain, the music and a click sound, the top
/// panel with the profile's labels, the settings popup, the message popups and the shop.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Adds the shared part under an inactive scene root; the caller activates the root.
    /// </summary>
    public static T StickmanPart<T>(GameObject root) where T : StickmanMain
    {
        // Added to the root itself, so main shares the root's activation.
        T main = Add<T>(root);
        Music();
        Add<NTSound>("ClickSound", root);

        // Shop must come before Messages, which searches it for an AcceptBuyWindow.
        main.settingsPopup = SettingsPopup(root);
        main.shopPopup = Shop(root);
        Messages(root, main.shopPopup);
        main.topPanel = TopPanel(root);
        return main;
    }

    /// <summary>
    /// The menu music, a root object that NTMusic keeps across scenes.
    /// </summary>
    static void Music()
    {
        // Each call creates a new Music root; keeping it inactive while NTMusic is added, then
        // activating it, makes NTMusic wake here, independently of the scene root.
        GameObject music = new GameObject("Music");
        music.SetActive(false);
        Add<NTMusic>(music);
        music.SetActive(true);
    }

    static TopPanelController TopPanel(GameObject root)
    {
        GameObject panel = Obj("TopPanel", root);
        TopPanelController top = Add<TopPanelController>(panel);
        top.homeActiveSprite = Sprite("home_active");
        top.homeInactiveSprite = Sprite("home_inactive");
        top.shopActiveSprite = Sprite("shop_active");
        top.shopInactiveSprite = Sprite("shop_inactive");
        top.equipmentActiveSprite = Sprite("equipment_active");
        top.equipmentInactiveSprite = Sprite("equipment_inactive");
        top.settingsActiveSprite = Sprite("settings_active");
        top.settingsInactiveSprite = Sprite("settings_inactive");
        // Each button starts on its inactive sprite; the Image is stored so the controller can
        // swap it.
        top.homebuttonImage = Button("Home", panel.transform, top.HomeButtonHandler, top.homeInactiveSprite).GetComponent<Image>();
        top.shopButtonImage = Button("Shop", panel.transform, top.ShopButtonHandler, top.shopInactiveSprite).GetComponent<Image>();
        top.equipmentButtonImage = Button("Equipment", panel.transform, top.EquipmentButtonHandler, top.equipmentInactiveSprite).GetComponent<Image>();
        top.settingsButtonImage = Button("Settings", panel.transform, top.SettingsButtonHandler, top.settingsInactiveSprite).GetComponent<Image>();
        // The back button starts hidden; MyGame takes this same button in the fight scene.
        top.backButton = Button("Back", panel.transform);
        top.backButton.gameObject.SetActive(false);
        top.noAdsButton = Button("NoAds", panel.transform, top.removeADButtonHandler);
        top.noAdsButton.gameObject.AddComponent<RemoveADs>();
        top.rewardButton = Button("Reward", panel.transform, top.RewardButtonHandler);
        // The badge is a child of the Equipment button's image.
        top.equipBadge = Image("EquipBadge", top.equipmentButtonImage).gameObject;
        Labels(panel, top);
        Image avatar = Image("Avatar", panel.transform, Sprite("avatar_default"));
        avatar.gameObject.AddComponent<AspectRatioFitter>();
        // The avatar's starting sprite is also kept as its default.
        avatar.gameObject.AddComponent<AvatarScript>().defaultSprite = avatar.sprite;
        return top;
    }

    /// <summary>
    /// The profile's labels: gold, crystals, energy (count, timer, points and cross) and the
    /// experience bar with the level; the plus buttons open the shop on that resource.
    /// </summary>
    static void Labels(GameObject panel, TopPanelController top)
    {
        Add<GoldLabel>(Label("Gold", panel.transform).gameObject);
        Button("GoldPlus", panel.transform, top.MoneyButtonHandler);
        Add<CrystalLabel>(Label("Crystal", panel.transform).gameObject);
        Button("CrystalPlus", panel.transform, top.CrystalButtonHandler);

        GameObject energy = Obj("Energy", panel);
        Add<EnergyLabel>(Label("Count", energy.transform).gameObject);
        Add<EnergyTimer>(Label("Timer", energy.transform, "00:00").gameObject);
        EnergyImageView points = Add<EnergyImageView>("Points", energy);
        // Five points, named Point1 to Point5.
        points.points = new Image[5];
        for (int i = 0; i < points.points.Length; i++)
        {
            points.points[i] = Image("Point" + (i + 1), points, Sprite("energy_point"));
        }
        points.cross = Image("Cross", points, Sprite("energy_cross"));
        Button("EnergyPlus", energy.transform, top.EnergyButtonHandler);

        GameObject expierence = Obj("Expierence", panel);
        ExpierenceView view = Add<ExpierenceView>(expierence);
        view.expierenceProgressBar = Slider("Bar", expierence.transform);
        view.expProgressImg = Image("Fill", expierence.transform);
        view.stickmanLevel = Label("Level", expierence.transform);
    }

    static SettingsPopup SettingsPopup(GameObject root)
    {
        SettingsPopup settings = Popup<SettingsPopup>("Settings", root.transform);
        StickmanSoundPanel sound = Add<StickmanSoundPanel>(settings.gameObject);
        sound.SoundOn = Sprite("sound_on");
        sound.SoundOff = Sprite("sound_off");
        sound.MusicOn = Sprite("music_on");
        sound.MusicOff = Sprite("music_off");
        sound.SoundSlider = Slider("SoundSlider", settings);
        // The panel sits at (640, 360) with the two sliders 40 units above and below its centre.
        settings.transform.position = new Vector3(640, 360, 0);
        sound.SoundSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        sound.SoundSlider.transform.localPosition = new Vector3(0, 40, 0);
        sound.MusicSlider = Slider("MusicSlider", settings);
        sound.MusicSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        sound.MusicSlider.transform.localPosition = new Vector3(0, -40, 0);
        // Both toggle buttons start on their On sprites.
        sound.SoundButton = Button("SoundButton", settings, sound.SoundButtonClick, sound.SoundOn);
        sound.MusicButton = Button("MusicButton", settings, sound.MusicButtonClick, sound.MusicOn);
        Button("Close", settings, settings.ClosePanel);
        return settings;
    }

    static PurchaceMessagePopup MessagePopup(string name, Component parent)
    {
        PopupPanel panel = Popup<PopupPanel>(name, parent);
        PurchaceMessagePopup popup = Add<PurchaceMessagePopup>(panel.gameObject);
        // The popup and its panel share one object, so this field points at its own object's
        // PopupPanel.
        popup.panel = panel;
        popup.message = Label("Text", panel);
        Button("OK", panel, panel.ClosePanel);
        return popup;
    }

    static void Messages(GameObject root, StickmanShopPopup shop)
    {
        GameObject messages = Obj("Messages", root);
        MessagePopupManager manager = Add<MessagePopupManager>(messages);
        manager.simpleMessagePopup = MessagePopup("Message", messages.transform);
        manager.inAppMessagePopup = MessagePopup("InAppMessage", messages.transform);
        manager.purchaseProgressPopup = Popup<PopupPanel>("PurchaseProgress", messages.transform);
        // The progress popup holds only a "..." label.
        Label("Text", manager.purchaseProgressPopup, "...");
        // Passing true lets the search reach windows on inactive objects; if the shop has none the
        // field is null.
        manager.shopItemInfoWindow = shop.GetComponentInChildren<AcceptBuyWindow>(true);
    }
}
