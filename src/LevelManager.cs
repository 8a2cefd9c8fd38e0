/// <summary>
/// The level grid's view of the progress StickmanLevelManager keeps: level index = level number - 1.
/// </summary>
public class LevelManager
{
    private static LevelManager _instance;
    public static LevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LevelManager();
            }
            return _instance;
        }
    }

    public int currentLevel
    {
        get { return StickmanLevelManager.currentLevelNumber - 1; }
        set { StickmanLevelManager.currentLevelNumber = value + 1; }
    }

    private int _levelsTotal = -1;
    public int levelsTotal
    {
        get { return _levelsTotal < 0 ? StickmanLevelManager.CountLevels() : _levelsTotal; }
        set { _levelsTotal = value; }
    }

    public Level GetLevelPrefs(int index)
    {
        return new Level
        {
            available = StickmanLevelManager.GetIsLevelOpened(index + 1),
            stars = StickmanLevelManager.GetStars(index + 1)
        };
    }

    /// <summary>
    /// Records the stars of the current level and counts it as passed.
    /// </summary>
    public void CompleteLevel(int stars)
    {
        int number = StickmanLevelManager.currentLevelNumber;
        StickmanLevelManager.SetStars(number, stars);
        if (StickmanLevelManager.GetPassedLevels() < number)
        {
            StickmanLevelManager.SetPassedLevels(number);
        }
    }
}

public class Level
{
    public bool available;
    public int stars;
}
