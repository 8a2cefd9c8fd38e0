/*
 * Extends Game with score, pause and finish handling. Start resets the score and hooks popups:
 * opening the pause popup before the game has started pauses the countdown text tweens and closing
 * it resumes them, or restores normal time scale once the game runs. Opening the shop calls
 * InvokePause(0), and the back button shows an interstitial ad. Complete slows time and shows the
 * finish popup with the given stars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MyGame : Game {

    [Header("MyGame")]
    private int _score;

    public float startTime = -1;

    public int score
    {
        get { return _score; }
        set { _score = value; }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        score = 0;

        pausePopup.GetComponent<PopupPanel>().onOpenPanel.AddListener(() =>
        {
            if (!GameController.isGameStarted)
            {
                Text[] countDownTexts = GameController.instance.countDownPopup.GetComponent<CountDownPopup>().countDownText;

                foreach (Text text in countDownTexts)
                {
                    LeanTween.pause(text.gameObject);
                }

            }
        });

        pausePopup.GetComponent<PopupPanel>().onPanelClosed.AddListener(() =>
        {
            if (!GameController.isGameStarted)
            {
                Text[] countDownTexts = GameController.instance.countDownPopup.GetComponent<CountDownPopup>().countDownText;

                foreach (Text text in countDownTexts)
                {
                    LeanTween.resume(text.gameObject);
                }
            }
            else
            {
                Time.timeScale = 1;
            }
        });

        shopPopup.GetComponent<PopupPanel>().onOpenPanel.AddListener(() =>
        {
            InvokePause(0);
        });

        backButton.onClick.AddListener(() =>
        {
            showAd();
        });
    }

    public void showAd()
    {
        AMEvents.Ad.Interstitial.Show();
    }   

    static int numberOfFinishes = 0;

    protected override void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.A))
        {
            AMEvents.Ad.OnCrossClicked();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Writes fixed score values to BaseProfile in both outcomes; on success it also records the
    /// level as completed with three stars before the base class continues.
    /// </summary>
    protected override void LoadFinishData(bool success)
    {
        if (success)
        {
            BaseProfile.instance.score = 100;
            BaseProfile.instance.highscore = 200;

            int stars = 3;
            LevelManager.instance.CompleteLevel(stars);
        }
        else
        {
            BaseProfile.instance.score = 100;
            BaseProfile.instance.highscore = 200;
        }

        base.LoadFinishData(success);
    }

    public void Complete(bool complete, int stars)
    {
        // Time is slowed before the showing check, so a repeated call while the finish popup is up
        // still sets timeScale to 0.5 and then returns.
        Time.timeScale = 0.5f;

        if (finishPopup.isShowing)
        {
            return;
        }

        finishPopup.GetComponent<MyFinish>().ShowFinish(stars);

        GameVaraibles.instance.FistSound.Stop();
        GameVaraibles.instance.FootSound.Stop();

        if (complete)
        {
            FightersController.instance.playerRagdollController.FinishSuperHit();
        }
    }

}
