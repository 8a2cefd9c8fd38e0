/*
 * Sets up the level-select path from saved progress: each button is unlocked and given its stars.
 * Clicking a button stores its level number and loads the game scene if energy allows, or else
 * shows the energy popup. Dots before a locked level are dimmed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelsPathController : MonoBehaviour
{
    public LevelButtonScript[] levelButton;
    public GameObject[] backGround;
    public Sprite emptyCupSprite, bronzeCupSprite, silverCupSprite, goldenCupSprite, levelButtonSprite;
    public Sprite activeDotSprite;
    public Sprite inactiveDotSprite;

    /// <summary>
    /// Wraps an Image array so that the inspector can show an array of arrays.
    /// </summary>
    [Serializable]
    public class ImageArray
    {
        public Image[] array;
        public Image this[int i]
        {
            get { return array[i]; }
            set { array[i] = value; }
        }
    }

    [SerializeField]
    private ImageArray[] alldots;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void playLastPassedLevel()
    {
        if (EnergyController.instance.allowPlay)
        {
            // Starts the level after the last one passed, for example 5 passed gives level 6; once
            // all are passed, the last level.
            StickmanLevelManager.currentLevelNumber = Mathf.Min(StickmanLevelManager.GetPassedLevels() + 1, StickmanLevelManager.CountLevels());
            Main.LoadSceneS("Game", true);
        }
        else
        {
            MessagePopupManager.ShowNotEnoughEnergyPopup();
        }
    }

    private void Init()
    {
        for (int i = 0; i < levelButton.Length; i++)
        {
            // The value is copied on each iteration so that each click listener captures its own
            // level number, not the shared loop variable.
            var tmpLevelNumber = i + 1;
            levelButton[i].interactible = StickmanLevelManager.GetIsLevelOpened(tmpLevelNumber);
            levelButton[i].SetStars(StickmanLevelManager.GetStars(tmpLevelNumber));

            levelButton[i].GetButton().onClick.AddListener(delegate()
            {
                StickmanLevelManager.currentLevelNumber = tmpLevelNumber;
                if (EnergyController.instance.allowPlay)
                {
                    Main.LoadSceneS("Game", true);
                }
                else
                {
                    MessagePopupManager.ShowNotEnoughEnergyPopup();
                }
            });

            // A locked button i dims dot group i-1; for example, locked level 3 (i = 2) dims
            // alldots[1], and button 0 has no group.
            if (!levelButton[i].interactible && i > 0)
            {
                for (int j = 0; j < alldots[i - 1].array.Length; j++)
                {
                    alldots[i - 1][j].sprite = inactiveDotSprite;
                }
            }
        }
    }
}
