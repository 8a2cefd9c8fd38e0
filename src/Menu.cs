using UnityEngine;
using UnityEngine.UI;

public class Menu : Main
{
    [SerializeField]
    public static string levelsSceneName = LevelsSceneType.LevelsGrid.ToString();

    public enum LevelsSceneType
    {
        None,
        LevelsSimple,
        LevelsGrid,
        Custom
    }

    public string customLevelsScene;

    [Header("Menu")]
    public Button playButton;

    public Button settingsButton;

    [Header("Levels Type")]
    public bool loadGameAtFirstLaunch = true;

    public LevelsSceneType levelsSceneType = LevelsSceneType.LevelsGrid;

    public PopupPanel soundPanel;

    protected override void Start()
    {
        base.Start();
        // The Menu is the first screen: nothing stands behind it.
        CreateActionList();

        playButton.onClick.AddListener(() =>
        {
            //заполняем переменную для кнопки back
            levelsSceneName = (levelsSceneType == LevelsSceneType.None) ? gameScene : ((levelsSceneType == LevelsSceneType.Custom) ? customLevelsScene : levelsSceneType.ToString());

            //обработка 1 запуска, если включена опция 'loadGameAtFirstLaunch'
            if (loadGameAtFirstLaunch && BaseProfile.instance.firstLaunch)
            {
                Debug.Log("first launch, loading Game");
                BaseProfile.instance.firstLaunch = false;

                LevelManager.instance.currentLevel = 0;
                LoadSceneS(gameScene);

                //добавляем возврат на странцицу уровней после 1-го запуска вручную
                //в основной функции добавляем back action до загрузки сцены, а сейчас сцена не успевает загрузиться
                if (levelsSceneName != gameScene && levelsSceneName != menuScene)
                    AddBackAction(() => { Application.LoadLevel(levelsSceneName); RemoveBackAction(); });
            }
            else
            {
                //грузим сцену выбора уровне, которую указали в 'Levels Type'
                LoadSceneS(levelsSceneName);
            }
        });
    }
}
