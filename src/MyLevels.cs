/*
 * Runs the level-map screen. On start it registers a back action that loads the menu scene,
 * subscribes to the map controller's theme changes and shows theme 1. For each theme it shows a
 * localized name, an earned/maximum stars count and a cup chosen by the ratio of the two. Picking
 * a level loads the game scene if energy allows play, and otherwise shows the not-enough-energy
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyLevels : StickmanMain
{
    public LevelsMapController levelsMapController;

    public string[] themeNamesArray = { "Theme 1", "Theme 2", "Theme 3", "Theme 4" };

    public Localize themeName;
    public Text themeStatistics;
    public Image themeCup;

    public Sprite emptyCup;
    public Sprite bronzeCup;
    public Sprite silverCup;
    public Sprite goldenCup;

    const float bronzeRatio = 0.5f;
    const float silverRatio = 0.75f;
    const float goldRatio = 0.99f;

    static System.Action mu;

    protected override void Start()
    {
        base.Start();
        Debug.Log("Exist new wear: " + StickmanShopPopup.instance.canBuyWear());

        Main.AddBackAction(() =>
        {
            Main.LoadSceneS(menuScene, false);
            // The back action removes itself once the menu scene starts loading.
            Main.RemoveBackAction();
        });
        levelsMapController.OnCurrentThemeChanged += ChangeThemeInformation;
        ChangeThemeInformation(1);
    }

    private void ChangeThemeInformation(int themeNumber)
    {
        try
        {
            // Theme numbers start at 1 and the array at 0. A number outside the array is caught
            // and logged, and the statistics and cup below still update.
            ChangeThemeName(themeNamesArray[themeNumber - 1]);
        }
        catch
        {
            Debug.Log("Out of range");
        }


        int stars = StickmanLevelManager.GetThemeStars(themeNumber);
        int maxStars = StickmanLevelManager.CountMaxThemeStars(themeNumber);

        // For example, 12 stars of 24 gives 0.5, which earns a bronze cup.
        float ratio = (float)stars / (float)maxStars;

        ChangeThemeStatistics(stars, maxStars);
        ChangeThemeCup(ratio);

    }

    private void ChangeThemeName(string newName)
    {
        Debug.Log("Change Name " + newName);

        // The key is changed first and localization runs again, so the label shows the new theme's
        // text.
        themeName.key = newName;
        themeName.LocalizeText();
    }

    private void ChangeThemeStatistics(int stars, int maxStars)
    {
        themeStatistics.text = string.Format("{0}/{1}", stars, maxStars);
    }

    private void ChangeThemeCup(float ratio)
    {
        // The cup is hidden below 0.5, bronze from 0.5, silver from 0.75 and gold from 0.99. For
        // example, 18 of 24 stars gives 0.75, which is silver.
        if (ratio < bronzeRatio)
        {
            themeCup.sprite = emptyCup;
            themeCup.gameObject.SetActive(false);
        }
        else if (ratio < silverRatio)
        {
            themeCup.sprite = bronzeCup;
            themeCup.gameObject.SetActive(true);
        }

        else if (ratio < goldRatio)
        {
            themeCup.sprite = silverCup;
            themeCup.gameObject.SetActive(true);
        }

        else
        {
            themeCup.sprite = goldenCup;
            themeCup.gameObject.SetActive(true);
        }
    }

    public void NextThemes()
    {
    }

    public void PreviousThemes()
    {
    }

    public void SelectTheme(int value)
    {
    }

    int CheckButtons(int ThemeNumber)
    {
        return 0;
    }

    public void SelectLevel(int value)
    {
        if (EnergyController.instance.allowPlay)
        {
            Main.LoadSceneS(gameScene, true);
        }
        else
        {
            MessagePopupManager.ShowNotEnoughEnergyPopup();
        }
    }
}
