using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The player's profile and energy, through the labels of the Menu scene's top panel.
/// </summary>
public class ProfileTests : GameTest
{
    const string Top = "Menu/TopPanel/";

    [Fact]
    public void LabelsShowTheProfileAndFollowEveryChange()
    {
        PlayerStickmanProfile.AddGold(120);
        Play("Menu");
        Assert.Equal("120", Find<Text>(Top + "Gold").text);
        PlayerStickmanProfile.AddCrystal(7);
        PlayerStickmanProfile.RemoveGold(20);
        Assert.Equal("7", Find<Text>(Top + "Crystal").text);
        Assert.Equal("100", Find<Text>(Top + "Gold").text);
        Assert.Contains("Count text=\"5\"", Run("show " + Top + "Energy"));
    }

    [Fact]
    public void ExperienceFillsTheBarAndAThresholdRaisesTheLevel()
    {
        Play("Menu");
        PlayerStickmanProfile.AddExpierence(60);
        Assert.Contains("Bar slider=60 (0..100)", Run("show " + Top + "Expierence"));
        PlayerStickmanProfile.AddExpierence(50);
        string shown = Run("show " + Top + "Expierence");
        Assert.Contains("Bar slider=110 (100..250)", shown);
        Assert.Contains("Level text=\"2\"", shown);
    }

    [Fact]
    public void EnergySpentToZeroCountsDownAndComesBackOneAtATime()
    {
        Play("Menu");
        for (int i = 0; i < 5; i++) EnergyController.instance.SpendEnergy();
        string shown = Run("wait 1.5", "show " + Top + "Energy");
        Assert.DoesNotContain("Count", shown);
        Assert.Contains("Timer text=\"04:59\"", shown);
        Assert.Contains("Cross image=energy_cross\n", shown.Replace("\r", ""));
        Assert.False(EnergyController.instance.allowPlay);

        shown = Run("wait 300", "show " + Top + "Energy");
        Assert.Contains("Count text=\"1\"", shown);
        Assert.DoesNotContain("Timer", shown);
        Assert.Contains("Cross image=energy_cross alpha=0", shown);
        Assert.True(EnergyController.instance.timerLaunched);

        EnergyController.instance.AddEnergy(4);
        Assert.Contains("Count text=\"5\"", Run("show " + Top + "Energy"));
        Assert.False(EnergyController.instance.timerLaunched);
    }

    [Fact]
    public void LevelUpComesOnlyOnAThreshold()
    {
        List<int> levels = new List<int>();
        Action<int> onLevelUp = levels.Add;
        PlayerStickmanProfile.OnLevelUp += onLevelUp;
        try
        {
            PlayerStickmanProfile.AddExpierence(99);
            PlayerStickmanProfile.AddExpierence(1);
            PlayerStickmanProfile.AddExpierence(100);
            PlayerStickmanProfile.AddExpierence(300);
        }
        finally
        {
            PlayerStickmanProfile.OnLevelUp -= onLevelUp;
        }
        Assert.Equal(new[] { 2, 4 }, levels);
    }

    [Fact]
    public void AnUnlockedBuildShowsInfiniteEnergy()
    {
        PlayerPrefs.SetInt("stickman_energy", 0);
        AMConfigsParser.AMBuildParamsInside.unlock = true;
        try
        {
            string shown = Play("Menu", "show " + Top + "Energy");
            Assert.Contains("Point5 image=energy_point\n", shown.Replace("\r", ""));
            Assert.Contains("Cross image=energy_cross alpha=0", shown);
            Assert.DoesNotContain("Count", shown);
            EnergyController.instance.AddEnergy(3);
            Assert.DoesNotContain("Count", Run("wait 1", "show " + Top + "Energy"));
        }
        finally
        {
            AMConfigsParser.AMBuildParamsInside.unlock = false;
        }
    }

    [Fact]
    public void EnergyComesBackForTimeClosedUpToMax()
    {
        PlayerPrefs.SetInt("stickman_energy", 1);
        PlayerPrefs.SetFloat("stickman_energyTimeLeft", 10);
        PlayerPrefs.SetString("stickman_energySavedAt", DateTime.UtcNow.AddSeconds(-320).ToString("o", CultureInfo.InvariantCulture));
        Assert.Equal(3, EnergyController.instance.GetEnergy());
        Assert.InRange(EnergyController.instance.GetTimeToSpawnEnergy(), 289, 291);

        UnityEngine.Object.Destroy(EnergyController.instance.gameObject);
        EngineHost.Frame();
        PlayerPrefs.SetString("stickman_energySavedAt", DateTime.UtcNow.AddDays(-1).ToString("o", CultureInfo.InvariantCulture));
        Assert.Equal(5, EnergyController.instance.GetEnergy());
        Assert.False(EnergyController.instance.timerLaunched);
    }
}
