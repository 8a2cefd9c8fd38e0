using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Menu scene, StickmanMain and the top panel.
/// </summary>
public class MenuTests : GameTest
{
    const string Top = "Menu/TopPanel/";

    [Fact]
    public void GameStartsInMenuAndShowListsIt()
    {
        string shown = Play("Menu", "show");
        Assert.Contains("Menu\n", shown.Replace("\r", ""));
        Assert.Contains("Home image=home_active", shown);
        Assert.Contains("Play", shown);
        Assert.Equal("Menu", EngineHost.ActiveScene);
    }

    [Fact]
    public void PlayLoadsGameOnFirstLaunchOnlyThenLevels()
    {
        Assert.Contains("scene Loading", Play("Menu", "click Menu/Play"));
        Assert.Contains("scene Game", Run("wait 1"));
        Assert.Equal(1, StickmanLevelManager.currentLevelNumber);
        Assert.False(BaseProfile.instance.firstLaunch);

        Run("click Game/TopPanel/Home", "wait 1", "click Menu/Play", "wait 1");
        Assert.Equal("Levels", EngineHost.ActiveScene);
    }

    [Fact]
    public void TopPanelButtons()
    {
        Play("Menu", "click " + Top + "Shop");
        Assert.True(StickmanMain.instance.IsShopOpened());
        Assert.Equal("shop_active", Find<Image>(Top + "Shop").sprite.name);
        Assert.Equal("home_inactive", Find<Image>(Top + "Home").sprite.name);
        Run("click " + Top + "Settings");
        Assert.False(StickmanMain.instance.IsShopOpened());
        Assert.True(StickmanMain.instance.IsSettingsOpened());
        Run("click " + Top + "Settings");
        Assert.False(StickmanMain.instance.IsSettingsOpened());
        Assert.Equal("home_active", Find<Image>(Top + "Home").sprite.name);
        Run("click " + Top + "Shop", "click " + Top + "Home");
        Assert.False(StickmanMain.instance.IsShopOpened());

        Run("click " + Top + "Equipment", "wait 1");
        Assert.Equal("Equipment", EngineHost.ActiveScene);
        Run("click Equipment/TopPanel/Back", "wait 1");
        Assert.Equal("Levels", EngineHost.ActiveScene);
        Run("click Levels/TopPanel/Home", "wait 1");
        Assert.Equal("Menu", EngineHost.ActiveScene);
    }

    [Fact]
    public void RewardedVideoAddsEnergyAndCrystals()
    {
        EnergyController.instance.SpendEnergy();
        Play("Menu", "click " + Top + "Reward");
        Assert.Equal("5", Find<Text>(Top + "Crystal").text);
        Assert.Equal("5", Find<Text>(Top + "Energy/Count").text);
    }

    [Fact]
    public void BadgeShowsOnceAnItemNotBoughtIsAffordable()
    {
        Play("Menu");
        Assert.False(Find(Top + "Equipment/EquipBadge").activeSelf);
        PlayerStickmanProfile.AddCrystal(16);
        Assert.True(Find(Top + "Equipment/EquipBadge").activeSelf);
        AllXmlParameters.itemsInfo.BuyItem("golden_boots");
        PlayerStickmanProfile.AddGold(1);
        Assert.False(Find(Top + "Equipment/EquipBadge").activeSelf);
    }

    [Fact]
    public void MultiplayerShowsItsMessage()
    {
        string shown = Play("Menu", "click Menu/Multiplayer", "show Menu/Messages");
        Assert.Contains("Multiplayer comes with the next update!", shown);
    }

    [Fact]
    public void IconsFollowTheSceneName()
    {
        Play("Equipment");
        Assert.False(Find("Equipment/TopPanel/Equipment").activeSelf);
        Assert.True(Find("Equipment/TopPanel/Back").activeSelf);
        Assert.Equal("home_inactive", Find<Image>("Equipment/TopPanel/Home").sprite.name);
        Play("Levels");
        Assert.False(Find("Levels/TopPanel/Back").activeSelf);
        Play("Game");
        Assert.True(Find("Game/TopPanel/Back").activeSelf);
    }
}

public class MenuPiecesTests : GameTest
{
    [Fact]
    public void StickmenSlideInAndTheMusicAndBannerStayAcrossScenes()
    {
        Play("Menu");
        Assert.Equal(-200, Find("Menu/Stickmen/LeftStickman").transform.position.x);
        Run("wait 1.5");
        Assert.Equal(400, Find("Menu/Stickmen/LeftStickman").transform.position.x, 1);
        Assert.Equal(880, Find("Menu/Stickmen/RightStickman").transform.position.x, 1);

        NTMusic music = NTMusic.instance;
        TimerBanner banner = TimerBanner.instance;
        BaseProfile.instance.firstLaunch = false;
        Run("click Menu/Play", "wait 1", "click Levels/TopPanel/Home", "wait 1");
        Assert.Same(music, NTMusic.instance);
        Assert.True(NTMusic.playing);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<NTMusic>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<TimerBanner>());
        Assert.NotNull(TimerBanner.instance);
        Assert.NotSame(banner, TimerBanner.instance);
    }

    [Fact]
    public void PushNotificationTextOnceSent()
    {
        Play("Menu");
        Assert.Null(PushNotificationsWrapper.lastPushNoteText);
        GameObject test = new GameObject("TestPush");
        test.SetActive(false);
        test.AddComponent<PushNotificationsWrapper>().test = true;
        UnityEngine.Object.Destroy(Find("Menu/PushNotifications"));
        test.SetActive(true);
        Run("wait 181");
        string[] lines = Resources.Load<TextAsset>("notification").text.Split('\n');
        Assert.Contains(PushNotificationsWrapper.lastPushNoteText, lines);
    }
}
