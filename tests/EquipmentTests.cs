/*
 * Drives the Equipment scene through GameTest's Play and Run command strings (click, show, wait)
 * and reads the results either from the text that show returns or from components found by path.
 * Worn, Stat and Shown let each test put items on the profile before the scene opens and then read
 * the stat labels and doll images. The tests cover slot backs, buying and wearing through the
 * shop, taking items off, the stat sums, the avatar handed to the menu, the Play button's energy
 * check, and how the doll picks its parts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Equipment scene: slots, the shop's wear chain, the doll, the stats, the avatar and play.
/// </summary>
public class EquipmentTests : GameTest
{
    /// <summary>
    /// Shop rows sit under a cloned ItemRow, and each item's buttons are reached by its id, for
    /// example Grid + "knife/Buy".
    /// </summary>
    const string Grid = "Equipment/Shop/ItemsTab/Viewport/Grid/ItemRow(Clone)/";

    /// <summary>
    /// Marks the item bought and then worn on the profile, so the scene opens with it worn without
    /// any clicks in the shop.
    /// </summary>
    static void Worn(BodyPart part, string id)
    {
        AllXmlParameters.itemsInfo.BuyItem(id);
        PlayerStickmanProfile.SetItemID(part, id);
    }

    static string Stat(string name)
    {
        // Value and change are joined with a space, so an empty change leaves a trailing space, as
        // in "10 ".
        return Find<Text>("Equipment/Stats/" + name + "/Value").text + " " + Find<Text>("Equipment/Stats/" + name + "/Change").text;
    }

    static bool Shown(string doll)
    {
        // Reads the Image's enabled flag, not whether its GameObject is active.
        return Find<Image>("Equipment/AvatarFrame/Doll/" + doll).enabled;
    }

    [Fact]
    public void OpensWithNothingWornEmptyBacksAndBaseStats()
    {
        string slots = Play("Equipment", "show Equipment/Slots");
        foreach (string back in new[] { "LeftHand image=empty_left_hand", "RightHand image=empty_right_hand", "Head image=empty_head", "Body image=empty_chest", "Legs image=empty_boots" })
        {
            // Carriage returns are removed so that a two-line pattern written with \n still
            // matches if the output ends its lines with \r\n.
            Assert.Contains(back + "\n    Icon image=none (disabled)", slots.Replace("\r", ""));
        }
        // The base stats with nothing worn: attack 10, defence 5, rage 5, health 100, speed 4 and
        // block 5, with an empty change column.
        Assert.Equal(new[] { "10 ", "5 ", "5 ", "100 ", "4 ", "5 " }, new[] { Stat("Attack"), Stat("Defence"), Stat("Rage"), Stat("Health"), Stat("Speed"), Stat("Block") });
        Assert.False(Shown("Helmet") || Shown("LeftWeapon") || Shown("RightWeapon") || Shown("Shield") || Shown("Cloth") || Shown("Boots"));
    }

    [Fact]
    public void BuyingWearsAndTheWearButtonSwapsWeaponShieldAndHelmet()
    {
        // Four purchases out of 700 gold leave 60, so they cost 640 in all. Buying the sword wears
        // it, and the knife's Wear button then puts the knife back on.
        PlayerStickmanProfile.AddGold(700);
        Play("Equipment", "click Equipment/Slots/RightHand", "click " + Grid + "knife/Buy", "click " + Grid + "sword/Buy",
            "click " + Grid + "knife/Bought/Wear",
            "click Equipment/Slots/LeftHand", "click " + Grid + "wooden_shield/Buy",
            "click Equipment/Slots/Head", "click " + Grid + "cap/Buy", "click Equipment/Shop/Close");

        Assert.Equal(60, PlayerStickmanProfile.Gold);
        Assert.Equal("knife", PlayerStickmanProfile.RightHandId);
        Assert.Equal("wooden_shield", PlayerStickmanProfile.LeftHandId);
        Assert.Equal("cap", PlayerStickmanProfile.HelmetId);
        string doll = Run("show Equipment/AvatarFrame/Doll");
        Assert.Contains("Helmet image=cap at", doll);
        Assert.Contains("RightWeapon image=knife at", doll);
        Assert.Contains("Shield image=wooden_shield at", doll);
        string slots = Run("show Equipment/Slots").Replace("\r", "");
        Assert.Contains("RightHand image=back_bronze\n    Icon image=knife", slots);
        Assert.Contains("LeftHand image=back_bronze\n    Icon image=wooden_shield", slots);
        Assert.Contains("Head image=back_bronze\n    Icon image=cap", slots);
        // The change column is the difference from the value at the moment the scene opened:
        // defence goes from 5 to 8, so it shows +3, and speed is unchanged, so its change is
        // empty.
        Assert.Equal(new[] { "12 +2", "8 +3", "6 +1", "4 " }, new[] { Stat("Attack"), Stat("Defence"), Stat("Block"), Stat("Speed") });
        // The knife's row is marked worn, the sword's is not.
        Assert.False(Find<Outline>(Grid + "sword").enabled);
        Assert.True(Find<Outline>(Grid + "knife").enabled);
    }

    [Fact]
    public void WearingTheWornItemAgainTakesItOff()
    {
        Worn(BodyPart.Head, "cap");
        Play("Equipment", "click Equipment/Slots/Head");
        Run("click " + Grid + "cap/Bought/Wear");

        Assert.Equal("", PlayerStickmanProfile.HelmetId);
        Assert.False(Shown("Helmet"));
        // Taking the cap off brings back the empty slot back but keeps its icon, now disabled.
        Assert.Contains("Head image=empty_head\n    Icon image=cap (disabled)", Run("show Equipment/Slots").Replace("\r", ""));
        // The scene opened with the cap on, giving defence 6; after it comes off the value is 5,
        // so the change shows -1.
        Assert.Equal("5 -1", Stat("Defence"));
        Assert.False(Find<Outline>(Grid + "cap").enabled);
    }

    [Fact]
    public void TheAvatarTakenOnLeavingShowsInTheMenuWithTheFramesAspect()
    {
        Assert.Contains("Avatar image=avatar_default", Play("Menu", "show Menu/TopPanel/Avatar"));
        // The waits give the scene changes time to finish before the next command runs.
        Run("click Menu/TopPanel/Equipment", "wait 0.3");
        Assert.Null(EquipmentScene.GetAvatar());
        Assert.Contains("scene Menu", Run("click Equipment/TopPanel/Home", "wait 0.3"));

        Texture2D stored = EquipmentScene.GetAvatar();
        // The avatar is only stored when leaving Equipment and is 200 by 300; the menu keeps that
        // ratio through its AspectRatioFitter, checked to three decimal places.
        Assert.Equal(new[] { 200, 300 }, new[] { stored.width, stored.height });
        Sprite shown = Find<Image>("Menu/TopPanel/Avatar").sprite;
        Assert.Equal(new[] { 200f, 300f }, new[] { shown.rect.width, shown.rect.height });
        AspectRatioFitter fitter = Find<AspectRatioFitter>("Menu/TopPanel/Avatar");
        Assert.Equal(200f / 300f, fitter.aspectRatio, 3);
        Assert.Equal(AspectRatioFitter.AspectMode.WidthControlsHeight, fitter.aspectMode);
    }

    [Fact]
    public void PlayLoadsTheLevelAfterTheLastPassedOnlyWithEnergy()
    {
        // With two levels passed, Play should start level 3.
        StickmanLevelManager.SetPassedLevels(2);
        Play("Equipment");
        while (EnergyController.instance.GetEnergy() > 0) EnergyController.instance.SpendEnergy();
        Assert.Contains("Text text=\"Not enough energy!\"", Run("click Equipment/Play", "show Equipment/Messages"));
        Assert.Equal("Equipment", EngineHost.ActiveScene);

        EnergyController.instance.AddEnergy(1);
        // Play goes through the Loading scene, with Game set as the scene to load next.
        Assert.Contains("scene Loading", Run("click Equipment/Play"));
        Assert.Equal("Game", Main.sceneToLoad);
        Assert.Equal(3, StickmanLevelManager.currentLevelNumber);

        // Once every level is passed, Play gives the last one again.
        StickmanLevelManager.SetPassedLevels(StickmanLevelManager.CountLevels());
        Play("Equipment", "click Equipment/Play");
        Assert.Equal(StickmanLevelManager.CountLevels(), StickmanLevelManager.currentLevelNumber);
    }

    [Fact]
    public void TheStatSumClampsANegativeBonusAtZeroAtEachStep()
    {
        // Speed 4, shield -1, axe -2, armour -2: 0, not -1; boots +3 then give 3, not 2.
        Worn(BodyPart.LeftHand, "golden_shield");
        Worn(BodyPart.RightHand, "axe");
        Worn(BodyPart.Chest, "golden_armor");
        AllXmlParameters.itemsInfo.BuyItem("golden_boots");
        Play("Equipment");
        Assert.Equal("0 ", Stat("Speed"));
        // The boots were bought but not worn, so their row shows the Bought/Wear button instead of
        // Buy.
        Run("click Equipment/Slots/Legs", "click " + Grid + "golden_boots/Bought/Wear");
        Assert.Equal("3 +3", Stat("Speed"));
    }

    [Fact]
    public void TheLeftHandShowsAWeaponOrAShieldByTheItemsType()
    {
        // A knife in the left hand appears as LeftWeapon, not as Shield: the doll picks its image
        // by the item's type, not by the slot.
        Worn(BodyPart.LeftHand, "knife");
        AllXmlParameters.itemsInfo.BuyItem("iron_shield");
        Play("Equipment");
        Assert.True(Shown("LeftWeapon"));
        Assert.False(Shown("Shield"));
        Assert.Contains("LeftWeapon image=knife at", Run("show Equipment/AvatarFrame/Doll"));

        Run("click Equipment/Slots/LeftHand", "click " + Grid + "iron_shield/Bought/Wear");
        Assert.False(Shown("LeftWeapon"));
        Assert.True(Shown("Shield"));
        Assert.Contains("Shield image=iron_shield at", Run("show Equipment/AvatarFrame/Doll"));
    }

    [Fact]
    public void AnUnknownIdInTheDollHidesThePart()
    {
        Worn(BodyPart.Head, "cap");
        Worn(BodyPart.LeftHand, "wooden_shield");
        Play("Equipment");
        DollViewController doll = Find<DollViewController>("Equipment/AvatarFrame/Doll");
        // SetCloth is called on the component directly; the helmet and shield were shown before
        // these calls, so hiding them comes from the unknown id.
        doll.SetCloth(BodyPart.Head, "no_such_item");
        doll.SetCloth(BodyPart.LeftHand, "no_such_item");
        Assert.False(Shown("Helmet") || Shown("Shield") || Shown("LeftWeapon"));
    }
}
