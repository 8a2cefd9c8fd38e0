/*
 * Builds the Menu scene under an inactive root and activates it last. Menu's settings button is
 * bound to the shared top panel's handler, so StickmanPart must run before it. The stickmen
 * markers are images at fixed positions, each with a start marker on its outer side. TimerBanner
 * is made as its own active root object outside the scene root, so it wakes as soon as it is
 * added, before the rest of the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The menu: the shared part (its StickmanMain added after Menu, so StickmanMain is the scene's
    /// Main), the play button, the two stickmen sliding in, multiplayer, the ad buttons and the
    /// push notifications.
    /// </summary>
    public static void BuildMenu()
    {
        GameObject root = Root("Menu");
        Menu menu = Add<Menu>(root);
        StickmanMain main = StickmanPart<StickmanMain>(root);
        menu.levelsSceneType = Menu.LevelsSceneType.Custom;
        // With the Custom type, Menu names its levels scene "Levels".
        menu.customLevelsScene = "Levels";
        menu.playButton = Button("Play", root.transform);
        menu.settingsButton = Button("SettingsButton", root.transform, main.topPanel.SettingsButtonHandler);
        menu.soundPanel = main.settingsPopup;

        MenuAnimation stickmen = Add<MenuAnimation>("Stickmen", root);
        // Each start marker lies 600 units outward at the same height: 400 - 600 = -200 and 880 +
        // 600 = 1480.
        stickmen.LeftStickman = Marker("LeftStickman", stickmen, 400, 300);
        stickmen.RightStickman = Marker("RightStickman", stickmen, 880, 300);
        stickmen.startLeftPosition = Marker("LeftStart", stickmen, -200, 300).transform;
        stickmen.startRightPosition = Marker("RightStart", stickmen, 1480, 300).transform;

        MultiplayerButtonScript multiplayer = Add<MultiplayerButtonScript>(Button("Multiplayer", root.transform).gameObject);
        // The listener is added after the component exists because Build.Button takes its callback
        // before the component is on the object.
        multiplayer.GetComponent<Button>().onClick.AddListener(multiplayer.MultiplayerButtonClick);
        RemoveADs removeAds = Add<RemoveADs>(Button("RemoveAds", root.transform).gameObject);
        removeAds.GetComponent<Button>().onClick.AddListener(removeAds.removeADs);
        Add<CheckPro>(Image("ProBanner", root.transform).gameObject);
        Add<CrystalBuyButton>(Button("CrystalBuy", root.transform, () => main.OpenShop(ShopResourcesType.Crystal)).gameObject);

        GameObject push = Obj("PushNotifications", root);
        Add<PushNotificationsIOS>(push);
        Add<PushNotificationsWrapper>(push);
        // Not parented to root and active at once, so TimerBanner wakes here rather than at scene
        // activation.
        GameObject banner = new GameObject("TimerBanner");
        banner.AddComponent<TimerBanner>();

        root.SetActive(true);
    }

    static GameObject Marker(string name, Component parent, float x, float y)
    {
        GameObject go = Image(name, parent, Sprite(name)).gameObject;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }
}
