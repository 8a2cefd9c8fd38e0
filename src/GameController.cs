using System;
using UnityEngine;

/// <summary>
/// The fight of the current level: spends its energy, makes the fighters, counts down with time
/// stopped, then lets them fight. The player down offers a resurrect for the resurrect panel's
/// time; its running out loses, the last enemy down wins.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;
    public static bool isGameStarted;

    public Rect playingArena;
    public PopupPanel countDownPopup;
    public RessurectPanel ressurectPanel;
    public HintLabel hintLabel;

    private int enemiesLeft;
    private Action pauseAction = () => Game.instance.InvokePause(0f);

    void Awake()
    {
        instance = this;
        isGameStarted = false;
    }

    void Start()
    {
        EnergyController.instance.SpendEnergy();
        FightersController fighters = FightersController.instance;
        fighters.MakeFighters(StickmanLevelManager.GetLevelInfo(StickmanLevelManager.currentLevelNumber));
        fighters.playerRagdollController.OnStartDestroyRagdoll += PlayerDown;
        foreach (RagdollController enemy in fighters.enemyRagdollControllers)
        {
            enemy.OnStartDestroyRagdoll += EnemyDown;
            enemiesLeft++;
        }
        countDownPopup.onPanelClosed.AddListener(StartFight);
        Time.timeScale = 0;
        // Escape pauses the countdown as it pauses the fight.
        countDownPopup.OpenPanel(false);
        Main.AddBackAction(pauseAction);
    }

    void StartFight()
    {
        isGameStarted = true;
        Time.timeScale = 1;
        FightersController.instance.playerRagdollController.isActive = true;
        foreach (RagdollController enemy in FightersController.instance.enemyRagdollControllers)
        {
            enemy.isActive = true;
        }
        if (BaseProfile.instance.needHint)
        {
            hintLabel.Show();
            BaseProfile.instance.needHint = false;
        }
    }

    void Update()
    {
        // The resurrect panel's button stops being interactable when its time has run out.
        if (ressurectPanel.gameObject.activeSelf && !ressurectPanel.ressurectButton.interactable)
        {
            ressurectPanel.gameObject.SetActive(false);
            FightersController.instance.playerRagdollController.DestroyResurrectableDoll();
            Finish(false);
        }
    }

    void OnDestroy()
    {
        Main.RemoveBackAction(pauseAction);
    }

    void PlayerDown(RagdollController player)
    {
        if (Game.instance.finishPopup.isShowing)
        {
            return;
        }
        ressurectPanel.gameObject.SetActive(true);
        ressurectPanel.startTimer();
    }

    /// <summary>
    /// The resurrect panel's button.
    /// </summary>
    public void Resurrect()
    {
        ressurectPanel.gameObject.SetActive(false);
        RagdollController player = FightersController.instance.playerRagdollController;
        player.Resurrect(player.totalParameters.maxHealth * RagdollController.standartHeal / 100f);
    }

    void EnemyDown(RagdollController enemy)
    {
        enemiesLeft--;
        if (enemiesLeft == 0)
        {
            Finish(true);
        }
    }

    /// <summary>
    /// A win gives 1 to 3 stars by the thirds of the player's health left; a loss none.
    /// </summary>
    void Finish(bool won)
    {
        int stars = 0;
        if (won)
        {
            RagdollController player = FightersController.instance.playerRagdollController;
            stars = Mathf.Clamp(Mathf.CeilToInt(3 * player.health / player.totalParameters.maxHealth), 1, 3);
        }
        ((MyGame)Game.instance).Complete(won, stars);
    }
}
