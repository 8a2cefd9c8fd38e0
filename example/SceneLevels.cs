/*
 * Builds the two level-select scenes: each call makes its objects under an inactive root, fills
 * the fields of the level components with new objects and placeholder sprites, then activates the
 * root so those components wake with everything already set. BuildLevels makes a
 * sideways-scrolling map holding one LevelButtonScript per level, with three dot images between
 * each pair of neighbours. BuildLevelsSimple makes a flat list of buttons, each with three star
 * images. In both, the number of buttons comes from StickmanLevelManager.CountLevels at build
 * time.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// The levels map: the shared part with MyLevels as its StickmanMain, the theme's name, stars and
    /// cup, the horizontal map (a drag across its 1000 pixels goes through the four themes) and on
    /// it the path of 40 level buttons with the dots between them, and the play-last button.
    /// </summary>
    public static void BuildLevels()
    {
        GameObject root = Root("Levels");
        MyLevels main = StickmanPart<MyLevels>(root);
        // The theme name is a Localize component on the label's object, not the Text itself.
        main.themeName = Add<Localize>(Label("ThemeName", root.transform).gameObject);
        main.themeStatistics = Label("ThemeStars", root.transform);
        main.themeCup = Image("Cup", root.transform);
        main.emptyCup = Sprite("cup_empty");
        main.bronzeCup = Sprite("cup_bronze");
        main.silverCup = Sprite("cup_silver");
        main.goldenCup = Sprite("cup_golden");

        ScrollRect map = Add<ScrollRect>("Map", root);
        // Only horizontal scrolling is allowed, and the map's rect is 1000 by 400 pixels.
        map.vertical = false;
        map.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 400);
        main.levelsMapController = Add<LevelsMapController>(map.gameObject);
        main.levelsMapController.scrollRect = map;

        LevelsPathController path = Add<LevelsPathController>("Path", map);
        path.activeDotSprite = Sprite("dot_active");
        path.inactiveDotSprite = Sprite("dot_inactive");
        int count = StickmanLevelManager.CountLevels();
        path.levelButton = new LevelButtonScript[count];
        // There is one dot group for each gap between neighbours, so 40 levels give 39 groups.
        // Group i-1 lies between level i and level i+1.
        var dots = new LevelsPathController.ImageArray[count - 1];
        for (int i = 0; i < count; i++)
        {
            if (i > 0)
            {
                dots[i - 1] = new LevelsPathController.ImageArray { array = new Image[3] };
                for (int j = 0; j < 3; j++)
                {
                    // For i = 1 and j = 0 the name is "Dots1-2_1". Each dot starts with the active
                    // sprite.
                    dots[i - 1].array[j] = Image("Dots" + i + "-" + (i + 1) + "_" + (j + 1), path, path.activeDotSprite);
                }
            }
            LevelButtonScript button = Add<LevelButtonScript>(Button("Level" + (i + 1), path).gameObject);
            button.activeSprite = Sprite("level_open");
            button.inactiveSprite = Sprite("level_locked");
            button.activeColor = Color.white;
            button.inactiveColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            Label("Text", button, (i + 1).ToString());
            Add<StarsArrayScript>("Stars", button).spriteArray = Sprites("stars_1", "stars_2", "stars_3");
            path.levelButton[i] = button;
        }
        // alldots is private, so it is set by reflection while the root is still inactive, before
        // the path controller wakes.
        typeof(LevelsPathController).GetField("alldots", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(path, dots);
        // Clicking this button calls the path's playLastPassedLevel.
        Button("PlayLast", root.transform, path.playLastPassedLevel);

        root.SetActive(true);
    }

    /// <summary>
    /// The plain level grid: LevelsSimple (a Main) with one button a level, each with its number and
    /// three stars.
    /// </summary>
    public static void BuildLevelsSimple()
    {
        GameObject root = Root("LevelsSimple");
        LevelsSimple main = Add<LevelsSimple>(root);
        // One pair of star sprites is shared by all buttons, unlike the map, which makes new
        // sprites for every button.
        Sprite starOn = Sprite("star_on"), starOff = Sprite("star_off");
        main.levelButtons = new Button[StickmanLevelManager.CountLevels()];
        for (int i = 0; i < main.levelButtons.Length; i++)
        {
            Button button = Button("Level" + (i + 1), root.transform, null, Sprite("level"));
            NTStarLevelButton level = Add<NTStarLevelButton>(button.gameObject);
            level.levelIndexLabel = Label("Text", button);
            // levelIndex counts from 0, while the object name counts from 1.
            level.levelIndex = i;
            level.star1 = Image("Star1", button, starOff);
            level.star2 = Image("Star2", button, starOff);
            level.star3 = Image("Star3", button, starOff);
            level.starOn = starOn;
            level.starOff = starOff;
            main.levelButtons[i] = button;
        }
        root.SetActive(true);
    }
}
