/*
 * Builds the fight scene under an inactive root and activates it last. The shared part comes
 * first, since MyGame takes its shop and back button. GameController is created before the
 * countdown, resurrect panel and hint, because those steps write into its fields. Button callbacks
 * are bound as delegates to methods of components that already exist, such as the pause panel's
 * ClosePanel and the bonus controller's click methods. The ragdoll and shadow templates are built
 * under an inactive holder, so they stay inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The fight: the shared part, MyGame with its pause and finish popups, the fight's controllers
    /// and sounds, the boosters, the countdown, the resurrect panel, the hint, the camera, the two
    /// super-hit buttons and the prefabs the fight instantiates (the ragdoll and its shadow).
    /// </summary>
    public static void BuildGame()
    {
        GameObject root = Root("Game");
        // Must precede MyGame, which reads main.shopPopup and main.topPanel.backButton.
        StickmanMain main = StickmanPart<StickmanMain>(root);
        MyGame game = Add<MyGame>(root);
        game.shopPopup = main.shopPopup;
        game.backButton = main.topPanel.backButton;

        PopupPanel pause = Popup<PopupPanel>("Pause", root.transform);
        MyPause myPause = Add<MyPause>(pause.gameObject);
        myPause.PauseLabel = Label("Label", pause);
        Button("Menu", pause, myPause.MenuClick);
        Button("Restart", pause, myPause.RestartClick);
        // Resume closes the panel directly rather than going through MyPause.
        Button("Resume", pause, pause.ClosePanel);
        game.pausePopup = pause;

        PopupPanel finish = Popup<PopupPanel>("Finish", root.transform);
        MyFinish myFinish = Add<MyFinish>(finish.gameObject);
        myFinish.starCup = Add<FinishStarCup>(Image("StarCup", finish).gameObject);
        // Four sprites, stars_0 to stars_3, for the star cup image.
        myFinish.starCup.starsAndCup = Sprites("stars_0", "stars_1", "stars_2", "stars_3");
        myFinish.goldLabel = Label("Gold", finish);
        myFinish.crystalLabel = Label("Crystal", finish);
        myFinish.expierenceLabel = Label("Expierence", finish);
        // Levels loads the "Levels" scene through Main.LoadSceneS.
        Button("Levels", finish, () => Main.LoadSceneS("Levels", false));
        game.finishPopup = finish;

        GameObject fight = Obj("Fight", root);
        GameController controller = Add<GameController>(fight);
        // The rect spans x -7.5..7.5 and y -2..4.5.
        controller.playingArena = new Rect(-7.5f, -2, 15, 6.5f);
        FightersController fighters = Add<FightersController>(fight);
        // The first two points mirror each other at x -4 and 4 on y 0; the other two sit at x 4.5,
        // 2.5 above and below.
        fighters.spawnPoints = new Vector2[] { new Vector2(-4, 0), new Vector2(4, 0), new Vector2(4.5f, 2.5f), new Vector2(4.5f, -2.5f) };
        // At y -4.8 the shadows sit below the arena's bottom edge at -2 and just inside the
        // camera's lower edge at -5.
        fighters.shadowY = -4.8f;

        GameVaraibles sounds = Add<GameVaraibles>("Sounds", root);
        sounds.FistSound = Add<NTSound>("FistSound", sounds);
        sounds.FootSound = Add<NTSound>("FootSound", sounds);
        sounds.HealSound = Add<NTSound>("HealSound", sounds);

        BonusController bonus = Add<BonusController>("Bonuses", root);
        // Each Booster call hands back its Count label through out, straight into the controller's
        // quantity field.
        bonus.HealthButton = Booster("Heal", bonus, bonus.ClickHealBonus, out bonus.healthQuantity);
        bonus.PowerButton = Booster("Rage", bonus, bonus.ClickPowerBonus, out bonus.powerQuantity);
        bonus.ShieldButton = Booster("Shield", bonus, bonus.ClickShieldBonus, out bonus.shieldQuantity);
        bonus.inAppShop = main.shopPopup;
        // The super-hit buttons hang on the root, not under Bonuses, but still call the bonus
        // controller.
        Button("SuperArm", root.transform, bonus.ClickSuperArm);
        Button("SuperLeg", root.transform, bonus.ClickSuperLeg);

        PopupPanel countDown = Popup<PopupPanel>("CountDown", root.transform);
        // The three labels go into the array in the order 3, 2, 1.
        Add<CountDownPopup>(countDown.gameObject).countDownText = new Text[] { Label("Tick3", countDown, "3"), Label("Tick2", countDown, "2"), Label("Tick1", countDown, "1") };
        controller.countDownPopup = countDown;

        // Made inactive through Add rather than Popup, so it is a plain inactive object.
        RessurectPanel ressurect = Add<RessurectPanel>("Ressurect", root, false);
        ressurect.ressurectButton = Button("Button", ressurect, controller.Resurrect);
        ressurect.ressurectTimer = Label("Timer", ressurect);
        ressurect.ressurectLoader = Image("Loader", ressurect);
        controller.ressurectPanel = ressurect;

        Text hint = Label("Hint", root.transform, "Hold the screen where your fighter should go");
        // Alpha 0 makes the hint invisible at start; `show` lists it with alpha=0.
        hint.color = new Color(1, 1, 1, 0);
        controller.hintLabel = Add<HintLabel>(hint.gameObject);
        controller.hintLabel.thisText = hint;

        GameObject cameraObject = Obj("Camera", root);
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);
        // Size 5 with the camera at the origin shows world y -5..5.
        Add<Camera>(cameraObject).orthographicSize = 5;
        Add<CameraScaler>(cameraObject);

        // Templates live under an inactive holder so they never run in place.
        GameObject prefabs = Obj("Prefabs", root, false);
        fighters.ragdollPrefab = Ragdoll(prefabs);
        fighters.shadowPrefab = Add<StickmanShadow>(Add<SpriteRenderer>("Shadow", prefabs).gameObject);
        fighters.shadowPrefab.GetComponent<SpriteRenderer>().sprite = Sprite("shadow");

        root.SetActive(true);
    }

    /// <summary>
    /// The sprite is named from the lowercased name: "Heal" gives "booster_heal"; the quantity
    /// label is a child of the button.
    /// </summary>
    static CooldownButton Booster(string name, Component parent, UnityEngine.Events.UnityAction onClick, out Text quantity)
    {
        Button button = Button(name, parent, onClick, Sprite("booster_" + name.ToLower()));
        quantity = Label("Count", button);
        return Add<CooldownButton>(button.gameObject);
    }
}
