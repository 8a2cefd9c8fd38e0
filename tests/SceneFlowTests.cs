using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scene loads through Loading, back actions, popups and the sound settings.
/// </summary>
public class SceneFlowTests : GameTest
{
    [Fact]
    public void ALoadGoesThroughLoadingWithItsProgress()
    {
        BaseProfile.instance.firstLaunch = false;
        Assert.Contains("scene Loading", Play("Menu", "click Menu/Play"));
        List<string> progress = new List<string>();
        while (EngineHost.ActiveScene == "Loading")
        {
            progress.Add(Find<Text>("Loading/Progress").text);
            EngineHost.Frame();
        }
        Assert.Contains("Loading 30%", progress);
        Assert.Contains("Loading 60%", progress);
        Assert.Equal("Levels", EngineHost.ActiveScene);
    }

    [Fact]
    public void EscapeWalksBackAlongTheBackActions()
    {
        BaseProfile.instance.firstLaunch = false;
        Play("Menu", "click Menu/Play", "wait 1", "click Levels/TopPanel/Equipment", "wait 1");
        Assert.Equal("Equipment", EngineHost.ActiveScene);
        Run("key Escape", "wait 1");
        Assert.Equal("Menu", EngineHost.ActiveScene);
        // The Menu has nothing behind it.
        Run("key Escape");
        Assert.Equal("Menu", EngineHost.ActiveScene);
        // While loading, the empty back action on top keeps Escape from doing anything.
        Run("click Menu/Play", "key Escape", "wait 1");
        Assert.Equal("Levels", EngineHost.ActiveScene);
        Run("key Escape", "wait 1", "key Escape");
        Assert.Equal("Menu", EngineHost.ActiveScene);
    }

    [Fact]
    public void APopupOpensAndEscapeClosesIt()
    {
        Play("Menu", "click Menu/TopPanel/Settings");
        Assert.True(Find("Menu/Settings").activeSelf);
        Run("key Escape");
        Assert.False(Find("Menu/Settings").activeSelf);
        Run("key Escape");
        Assert.Equal("Menu", EngineHost.ActiveScene);
    }

    [Fact]
    public void SoundPanelMutesUnmutesSlidesAndKeepsItsValues()
    {
        const string Settings = "Menu/Settings/";
        Play("Menu", "click Menu/TopPanel/Settings", "click " + Settings + "SoundButton");
        Assert.Equal(0, NTSound.volume);
        Assert.Equal("sound_off", Find<Image>(Settings + "SoundButton").sprite.name);
        Run("click " + Settings + "SoundButton");
        Assert.Equal(0.5f, NTSound.volume);
        Assert.Equal("sound_on", Find<Image>(Settings + "SoundButton").sprite.name);

        Run("pointer 690 320", "drag " + Settings + "MusicSlider", "pointer up", "click " + Settings + "MusicButton");
        Assert.Equal(0, NTMusic.volume);
        Assert.Equal(0.75f, StickmanSoundPanel.lastMusicVolume);
        Run("click " + Settings + "MusicButton");
        Assert.Equal(0.75f, Find<AudioSource>("Music").volume);

        // A new run of the host reads the saved values.
        EndRun();
        string shown = Play("Menu", "click Menu/TopPanel/Settings", "show Menu/Settings");
        Assert.Contains("MusicSlider slider=0.75", shown);
        Assert.Contains("SoundSlider slider=0.5", shown);
    }

    [Fact]
    public void LoadSceneSPushesTheWayBackUnlessAskedNot()
    {
        Play("Menu");
        Main.LoadSceneS("LevelsSimple", false);
        Run("wait 1", "key Escape");
        Assert.Equal("LevelsSimple", EngineHost.ActiveScene);
        Main.LoadSceneS("LevelsSimple");
        Run("wait 1", "key Escape");
        Assert.Equal("Loading", EngineHost.ActiveScene);
        Assert.Equal("LevelsSimple", Main.sceneToLoad);
    }

    [Fact]
    public void PopupEventsComeInOrder()
    {
        Play("Menu");
        PopupPanel popup = StickmanMain.instance.settingsPopup;
        List<string> events = new List<string>();
        popup.onOpenPanel.AddListener(() => events.Add("open"));
        popup.onPanelOpened.AddListener(() => events.Add("opened"));
        popup.onClosePanel.AddListener(() => events.Add("close"));
        popup.onPanelClosed.AddListener(() => events.Add("closed"));
        popup.OpenPanel();
        popup.OpenPanel();
        Assert.Equal(new[] { "open" }, events);
        Run("wait 0.1");
        popup.ClosePanel();
        popup.ClosePanel();
        Assert.Equal(new[] { "open", "opened", "close", "closed" }, events);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void MuteRemembersTheLastVolume()
    {
        Play("Menu", "click Menu/TopPanel/Settings");
        Find<Slider>("Menu/Settings/SoundSlider").value = 0.3f;
        Run("click Menu/Settings/SoundButton");
        Assert.Equal(0.3f, StickmanSoundPanel.lastSoundVolume);
        Find<Slider>("Menu/Settings/SoundSlider").value = 0.6f;
        Run("click Menu/Settings/SoundButton", "click Menu/Settings/SoundButton");
        Assert.Equal(0.6f, NTSound.volume);
    }
}
