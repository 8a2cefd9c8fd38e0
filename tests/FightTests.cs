/*
 * Plays the Game scene's fight and then checks the rules under it. Fight seeds UnityEngine.Random,
 * marks the levels before the chosen one as passed, and waits out the seven-second countdown;
 * Player and Enemy read the fighters from FightersController each time they are used. Chase steers
 * the player by pointer commands and WaitFor polls a condition in steps of game time. Some tests
 * play through clicks and waits, while others call DealDamage, RecieveDamage or ShowFinish
 * directly to check exact numbers.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The fight in the Game scene: countdown, steering, the enemy's AI, boosters, pause, super
/// attacks, winning and losing, pause's restart and menu; then the rules under them.
/// </summary>
public class FightTests : GameTest
{
    static RagdollController Player => FightersController.instance.playerRagdollController;
    /// <summary>
    /// Only the first enemy in the list is used.
    /// </summary>
    static RagdollController Enemy => FightersController.instance.enemyRagdollControllers[0];
    static bool Finished => Game.instance.finishPopup.isShowing;

    /// <summary>
    /// Starts the level (passed levels before it) and waits out the countdown.
    /// </summary>
    string Fight(int level, params string[] commands)
    {
        // A fixed seed makes the random choices drawn from UnityEngine.Random repeat from run to
        // run.
        UnityEngine.Random.InitState(1);
        StickmanLevelManager.SetPassedLevels(level - 1);
        // The countdown has started the fight by the seventh second, so commands passed in run
        // after the start.
        Play("Game", "wait 7");
        return Run(commands);
    }

    /// <summary>
    /// Holds the pointer at the enemy's body, beside it so the player's fist meets it, until the fight ends.
    /// </summary>
    void Chase(int steps)
    {
        for (int i = 0; i < steps && !Finished; i++)
        {
            // Aims 0.8 to the right of the enemy's head and 0.6 below it, turned into screen
            // pixels; the coordinates are cut to whole numbers for the pointer command.
            Vector3 at = Camera.main.WorldToScreenPoint(Enemy.Head.transform.position + new Vector3(0.8f, -0.6f, 0));
            Run("pointer " + (int)at.x + " " + (int)at.y, "wait 0.2");
        }
    }

    void WaitFor(System.Func<bool> done, float most = 60)
    {
        // Polls in steps of 0.1 seconds of game time for up to `most` seconds, then asserts, so a
        // condition that never comes true fails the test.
        for (float t = 0; t < most && !done(); t += 0.1f) Run("wait 0.1");
        Assert.True(done());
    }

    [Fact]
    public void ALevelStartsAfterTheCountdownForOneEnergy()
    {
        // At 3 seconds the countdown still shows 3, yet the energy count already reads 4, so the
        // energy is taken when the level loads and not when the fight begins.
        string shown = Play("Game", "pointer 1000 360", "wait 3", "show Game/CountDown", "show Game/TopPanel/Energy/Count");
        Assert.Contains("Tick3 text=\"3\"", shown);
        Assert.Contains("Count text=\"4\"", shown);
        // Before the start the player stays at its spawn point even though the pointer is held
        // elsewhere.
        Assert.Equal(new Vector3(-4, 1.2f, 0), Player.Head.transform.position);
        Assert.False(GameController.isGameStarted);
        shown = Run("wait 4", "show Game/CountDown", "show Game/Hint");
        Assert.DoesNotContain("Tick3", shown);
        Assert.Contains("Hint text=\"Hold the screen where your fighter should go\"\n", shown);
        Assert.True(GameController.isGameStarted && Player.Head.transform.position.x > -4);
        Assert.False(BaseProfile.instance.needHint);
        Assert.Equal(4, EnergyController.instance.GetEnergy());
    }

    [Fact]
    public void SteeringIntoTheEnemyHurtsBoth()
    {
        Fight(1);
        // Keeps chasing for at most 60 rounds while either side is still unhurt: the player at 100
        // or the enemy at 65.
        for (int i = 0; i < 60 && (Player.health == 100 || Enemy.health == 65); i++) Chase(1);
        string shown = Run("show Player/Body/Filler", "show Enemy1/Body/Filler");
        Assert.DoesNotContain("rect=10x0 ", shown);
        // Both health fillers must still report a width of 10 and none a zero second size, so both
        // are hurt and neither bar is empty.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(shown, "rect=10x").Count);
    }

    [Fact]
    public void TheEnemyPicksStrategiesAndAttacks()
    {
        Fight(5);
        var seen = new System.Collections.Generic.HashSet<Vector2>();
        for (int i = 0; i < 30; i++)
        {
            Run("wait 1");
            // Positions are rounded to whole units, so more than five different cells over 30
            // seconds means the enemy moved around and not just in place.
            seen.Add(new Vector2(Mathf.RoundToInt(Enemy.Head.transform.position.x), Mathf.RoundToInt(Enemy.Head.transform.position.y)));
        }
        Assert.True(seen.Count > 5);
        Assert.True(Player.health < Player.totalParameters.maxHealth);
    }

    [Fact]
    public void BoostersWorkAndCountDown()
    {
        Fight(4);
        // Thirty damage takes the player to 70, and the heal brings it to 85, 15 more.
        Player.RecieveDamage(30);
        string shown = Run("click Game/Bonuses/Heal", "click Game/Bonuses/Rage", "click Game/Bonuses/Shield", "show Game/Bonuses", "show Player/Body/Shield", "show Player/LeftHand/Power");
        Assert.Equal(85, Player.health);
        // One of each booster is left, and a booster cannot be pressed while its effect is
        // running.
        Assert.Contains("Heal image=booster_heal (not interactable)\n    Count text=\"1\"", shown);
        Assert.Contains("Rage image=booster_rage (not interactable)\n    Count text=\"1\"", shown);
        Assert.Contains("Shield sprite=body_shield at", shown);
        Assert.Contains("Power sprite=lefthand_power at", shown);
        shown = Run("wait 5", "show Player/Body/Shield", "show Player/LeftHand/Power", "wait 5", "show Game/Bonuses/Rage");
        // The first two lines are the first lines of the shield's and the power's output, both
        // disabled after 5 seconds.
        Assert.Contains("(disabled)", shown.Split('\n')[0]);
        Assert.Contains("(disabled)", shown.Split('\n')[1]);
        Assert.Contains("Rage image=booster_rage\n", shown);
        // A second rage lasts its own five seconds.
        Run("click Game/Bonuses/Rage", "wait 1");
        Assert.True(Player.isRageMode);
        shown = Run("wait 10", "click Game/Bonuses/Rage", "show Game/Bonuses/Rage", "show Game/Shop/BoostersTab", "show Game/Pause");
        // With no rage boosters left the count shows "+", and pressing it opens the shop's booster
        // tab at Rage.
        Assert.Contains("Count text=\"+\"", shown);
        Assert.Contains("BoostersTab\n  Rage\n", shown);
        Assert.Contains("Pause\n", shown);
    }

    [Fact]
    public void PauseStopsTheFightAndResumes()
    {
        Fight(1);
        string shown = Run("key Escape", "show Game/Pause");
        Assert.Contains("Label text=\"Pause\"", shown);
        Vector3 at = Enemy.Head.transform.position;
        Run("wait 2");
        // While paused, the enemy's head stays exactly where it was for 2 seconds.
        Assert.Equal(at, Enemy.Head.transform.position);
        Run("key Escape", "wait 1");
        Assert.False(Game.instance.pausePopup.isShowing);
        Assert.NotEqual(at, Enemy.Head.transform.position);
    }

    [Fact]
    public void EscapeInTheCountdownPausesItAndResumeLetsItFinish()
    {
        // Escape 2 seconds into the countdown freezes it, so it is still showing 10 seconds later;
        // after Resume, 5 more seconds finish it.
        Play("Game", "wait 2", "key Escape", "wait 10");
        Assert.True(Game.instance.pausePopup.isShowing);
        Assert.True(GameController.instance.countDownPopup.isShowing);
        Run("click Game/Pause/Resume", "wait 5");
        Assert.False(GameController.instance.countDownPopup.isShowing);
        Assert.True(GameController.isGameStarted);
    }

    [Fact]
    public void ASuperAttackSpinsAndEnds()
    {
        Fight(1);
        Transform arm = Player.LeftArm.transform, hand = Player.LeftHand.transform;
        Run("click Game/SuperArm", "wait 0.1");
        // Two angles taken 0.1 seconds apart must differ while the arm spins.
        float turned = arm.eulerAngles.z;
        Run("wait 0.1");
        Assert.NotEqual(turned, arm.eulerAngles.z);
        Assert.True(GameVaraibles.instance.FistSound.audio.isPlaying);
        Run("wait 5");
        turned = arm.eulerAngles.z;
        Vector3 reach = hand.position - arm.position;
        Run("wait 0.5");
        // After the super attack ends, the arm's angle and the hand's offset from the arm stay the
        // same over half a second, checked to three decimals.
        Assert.Equal(turned, arm.eulerAngles.z, 3);
        Assert.Equal(0, (reach - (hand.position - arm.position)).magnitude, 3);
        Assert.False(GameVaraibles.instance.FistSound.audio.isPlaying);
    }

    [Fact]
    public void WinningShowsTheStarsAndRewardsOnceThenLevelsShowsTheLevelPassed()
    {
        Fight(1);
        // At most 300 rounds of 0.2 seconds; the loop stops as soon as the finish popup shows.
        Chase(300);
        string shown = Run("wait 2", "show Game/Finish");
        Assert.Contains("StarCup image=stars_3\n  Gold text=\"120\"\n  Crystal text=\"4\"\n  Expierence text=\"55\"", shown);
        Assert.Equal(120, PlayerStickmanProfile.Gold);
        Assert.Equal(4, PlayerStickmanProfile.Crystal);
        Assert.Equal(55, PlayerStickmanProfile.currentExpierence);
        shown = Run("click Game/Finish/Levels", "wait 1", "show Levels/Map/Path/Level1", "show Levels/Map/Path/Level2");
        Assert.Contains("Stars image=stars_3", shown);
        Assert.Contains("Level2 image=level_open", shown);
        // Going on to Levels pays nothing more: the gold is still 120.
        Assert.Equal(120, PlayerStickmanProfile.Gold);
    }

    [Fact]
    public void LosingEndsTheFightWithOrWithoutAResurrect()
    {
        // The test waits for the player to fall on level 13 instead of dealing the damage itself.
        Fight(13);
        WaitFor(() => Find("Game/Ressurect").activeSelf);
        Run("click Game/Ressurect/Button");
        WaitFor(() => Player.isActive, 30);
        // A resurrected player comes back with 15% of its maximum health, on layer Ragdoll1 again.
        Assert.Equal(Player.totalParameters.maxHealth * 0.15f, Player.health, 3);
        Assert.Equal(LayerMask.NameToLayer("Ragdoll1"), Player.Head.layer);
        WaitFor(() => Find("Game/Ressurect").activeSelf);
        string shown = Run("wait 2.5", "show Game/Finish");
        // After the second fall no reward is paid and level 13 is not passed.
        Assert.Contains("Finish\n  Gold text=\"0\"\n  Crystal text=\"0\"\n  Expierence text=\"0\"", shown);
        Assert.Equal(0, PlayerStickmanProfile.Gold);
        Assert.False(StickmanLevelManager.GetIsLevelPassed(13));
        // The player's doll goes (at the finish's half speed) and gives its layer back.
        Run("wait 15");
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see, so == is used here.
        Assert.True(Player == null);
        Assert.Equal(LayerMask.NameToLayer("Ragdoll1"), FightersController.instance.MakeFighter("Next", 1, new RagdollParameters(), new RagdollParameters(), Vector2.zero).gameObject.layer);
    }

    [Fact]
    public void PauseRestartsForEnergyAndGoesToTheMenu()
    {
        Play("Game", "wait 2", "key Escape", "click Game/Pause/Restart", "wait 1");
        Assert.Equal("Game", EngineHost.ActiveScene);
        // The scene load took one of the five energy and the restart one more, leaving 3.
        Assert.Equal(3, EnergyController.instance.GetEnergy());
        EnergyController.instance.AddEnergy(-3);
        string shown = Run("wait 7", "key Escape", "click Game/Pause/Restart", "show Game/Messages/Message");
        Assert.Contains("Text text=\"Not enough energy!\"", shown);
        Run("click Game/Pause/Menu", "wait 1");
        Assert.Equal("Levels", EngineHost.ActiveScene);
        // Going to the menu from pause sets the time scale back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DamageGoesBetweenTeamsLessDefenceAndBlockMoreInRageNoneThroughAShield()
    {
        Fight(4);
        DamageDealer fist = Player.RightHand.GetComponent<DamageDealer>();
        DamageCatcher body = Enemy.Body.GetComponent<DamageCatcher>(), head = Enemy.Head.GetComponent<DamageCatcher>();
        // Attack 10 less defence 4, less block 3%; the head catches one and a half times.
        FightersController.DealDamage(fist, body, null);
        // Worked: 10 less 4 is 6, less 3% gives 5.82, taken from the enemy's 80.
        Assert.Equal(80 - 5.82f, Enemy.health, 3);
        FightersController.DealDamage(fist, head, null);
        // Head: 10 × 1.5 is 15, less 4 is 11, less 3% gives 10.67. Rage on the body gives the same
        // 10.67, which matches the attack raised by half.
        Assert.Equal(80 - 5.82f - 10.67f, Enemy.health, 3);
        Player.isRageMode = true;
        FightersController.DealDamage(fist, body, null);
        Assert.Equal(80 - 5.82f - 10.67f - 10.67f, Enemy.health, 3);
        Enemy.isShield = true;
        FightersController.DealDamage(fist, body, null);
        Assert.Equal(80 - 5.82f - 10.67f - 10.67f, Enemy.health, 3);

        // Overlapping fighters of one team do not hurt each other.
        Enemy.isShield = false;
        float enemy = Enemy.health;
        Enemy.team = 1;
        // Putting the enemy's head on the player's head makes the two overlap, and for 0.1 seconds
        // neither takes damage while both are on team 1.
        Enemy.Head.GetComponent<Rigidbody2D>().position = Player.Head.transform.position;
        Run("wait 0.1");
        Assert.Equal(enemy, Enemy.health);
        Assert.Equal(100, Player.health);
    }

    [Fact]
    public void ThePlayerTakesHalfAPointAHitOnLevelsOneToThree()
    {
        Fight(3);
        Player.RecieveDamage(30);
        Enemy.RecieveDamage(30);
        // On levels 1 to 3 any hit on the player takes exactly 0.5, while the enemy still takes
        // the full 30, from 75 to 45.
        Assert.Equal(99.5f, Player.health);
        Assert.Equal(45, Enemy.health);
        // The level number is read on each hit, so changing it mid-fight makes the next hit take
        // the full 30, from 99.5 to 69.5.
        StickmanLevelManager.currentLevelNumber = 4;
        Player.RecieveDamage(30);
        Assert.Equal(69.5f, Player.health);
    }

    [Fact]
    public void AFallenEnemyGoesLimpThenGivesItsLayerBack()
    {
        Fight(5);
        RagdollController first = Enemy;
        first.RecieveDamage(1000);
        // A fallen enemy turns inactive, its body joint is switched off and it moves to the
        // RagdollEmpty layer, and the fight does not end yet.
        Assert.False(first.isActive || first.Body.GetComponent<Joint2D>().enabled);
        Assert.Equal(LayerMask.NameToLayer("RagdollEmpty"), first.Body.layer);
        Assert.False(Finished);
        Run("wait 8");
        Assert.True(first == null);
        // After 8 seconds the fallen enemy is destroyed, and a new team-2 fighter gets the
        // Ragdoll2 layer.
        Assert.Equal(LayerMask.NameToLayer("Ragdoll2"), FightersController.instance.MakeFighter("Next", 2, new RagdollParameters(), new RagdollParameters(), Vector2.zero).gameObject.layer);
    }

    [Fact]
    public void RewardsComeOnlyForNewStarsAndPassedLevelsNeverDrop()
    {
        StickmanLevelManager.currentLevelNumber = 1;
        Fight(6);
        MyFinish finish = Find<MyFinish>("Game/Finish");
        // Called directly for level 1, since currentLevelNumber was set to 1 before the fight.
        finish.ShowFinish(2);
        Assert.Equal(100, PlayerStickmanProfile.Gold);
        finish.ShowFinish(3);
        // Going from 2 stars to 3 pays 80, from 3 stars to 1 pays 60, and zero stars pays nothing:
        // 100 + 80 + 60 = 240.
        Assert.Equal("80", finish.goldLabel.text);
        finish.ShowFinish(1);
        Assert.Equal("60", finish.goldLabel.text);
        finish.ShowFinish(0);
        Assert.Equal(240, PlayerStickmanProfile.Gold);
        Assert.Equal(3, StickmanLevelManager.GetStars(1));
        // The stars and the passed count keep their best values: 3 stars, and 5 levels passed as
        // Fight(6) set them.
        Assert.Equal(5, StickmanLevelManager.GetPassedLevels());
        // With zero stars the star cup is hidden.
        Assert.False(finish.starCup.gameObject.activeSelf);
    }

    [Fact]
    public void StarsComeFromThePlayersHealthLeft()
    {
        foreach (var (damage, stars) in new[] { (0, 3), (50, 2), (90, 1) })
        {
            // Each round reloads the level, so its damage starts from full health.
            Fight(4);
            Player.RecieveDamage(damage);
            Enemy.RecieveDamage(1000);
            // The sprite is read right after the enemy falls, with no wait, so the star cup is
            // already set by then.
            Assert.Equal("stars_" + stars, Find<UnityEngine.UI.Image>("Game/Finish/StarCup").sprite.name);
        }
    }
}
