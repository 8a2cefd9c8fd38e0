/*
 * Drives a level-select screen in which button index i stands for level i. On Start it gives
 * LevelManager the level count, then enables each button whose level is available, or every button
 * when allAvaliable or unlock is set, and dims the rest through a CanvasGroup. Only in play mode
 * does it wire each click to set the current level and load the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LevelsSimple : Main
{
    [Header("Levels Simple")]
    public bool allAvaliable;
    public Button[] levelButtons;
    Level level;
    Image[] childrenImages;
    Color c;

    CanvasGroup cg;

    [Range(0.0f, 1.0f)]
    public float disabledAlpha = 0.5f;

    void Start()
    {
        SetupLevelManager();
        SetInteractable();

        if (Application.isPlaying)
        {
            for (int i = 0; i < levelButtons.Length; i++)
            {
                //слушаем клики на кнопках
                if (levelButtons[i] != null)
                {
                    //возможное исправление при вызове функции на onClick
                    var levelIndex = i;

                    // Clearing first keeps a repeated Start from stacking listeners, and the
                    // copied levelIndex gives each lambda its own index instead of the shared loop
                    // variable.
                    levelButtons[i].onClick.RemoveAllListeners();
                    levelButtons[i].onClick.AddListener(() => OnLevelButtonClick(levelIndex));
                }
            }
        }
    }

    public void OnLevelButtonClick(int levelIndex)
    {
        LevelManager.instance.currentLevel = levelIndex;
        LoadSceneS(gameScene);
    }

    public void SetupLevelManager()
    {
        if (levelButtons != null && levelButtons.Length > 0)
        {
            LevelManager.instance.levelsTotal = levelButtons.Length;
        }
        else
        {
            Debug.LogError("Не заполнен массив кнопок уровней 'Level Buttons'!");
        }
    }

    public void SetInteractable()
    {
        for (int i = 0; i < levelButtons.Length; i++)
        {
            if (levelButtons[i] != null)
            {
                level = LevelManager.instance.GetLevelPrefs(i);

                //если уровень доступен или unlock=true
                levelButtons[i].interactable = level.available || allAvaliable || unlock;
                GetOrAddCanvasGroup(levelButtons[i].gameObject).alpha = levelButtons[i].interactable ? 1 : disabledAlpha;
            }
        }
    }

    CanvasGroup GetOrAddCanvasGroup(GameObject go)
    {
        cg = go.GetComponent<CanvasGroup>();

        if (cg == null)
        {
            cg = go.AddComponent<CanvasGroup>();
        }

        return cg;
    }
}
