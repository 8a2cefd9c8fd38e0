/*
 * Shows one level in a level grid: a label with the 1-based level number, up to three star images
 * and an availability state. Init, run from Start, reads the level's saved record from
 * LevelManager, sets availability (forced, saved or global unlock) and the star count, and wires
 * the button to set the current level and load the "Game" scene. An index outside 0 to
 * levelsTotal-1 logs an error and leaves the button unwired.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode, RequireComponent(typeof(Button), typeof(Image))]
public class NTStarLevelButton : MonoBehaviour
{
    [Header("Label")]
    public Text levelIndexLabel;
    [SerializeField, HideInInspector]
    int _levelIndex = -1;
    public int levelIndex
    {
        get { return _levelIndex; }
        set
        {
            _levelIndex = value;
            if (levelIndexLabel)
                levelIndexLabel.text = (_levelIndex + 1).ToString();
        }
    }

    [Header("Stars")]
    public Image star1;
    public Image star2;
    public Image star3;

    [Header("Sprites")]
    public Sprite starOff;
    public Sprite starOn;

    int _stars;
    public int stars
    {
        get { return _stars; }
        set
        {
            // Clamped so SetStars sees 0 to 3; for example 5 becomes 3 and -1 becomes 0.
            _stars = Mathf.Clamp(value, 0, 3);
            SetStars(_stars);
        }
    }

    bool _showStars;
    public bool showStars
    {
        get { return _showStars; }
        set
        {
            _showStars = value;
            star1.gameObject.SetActive(_showStars);
            star2.gameObject.SetActive(_showStars);
            star3.gameObject.SetActive(_showStars);
        }
    }

    [HideInInspector]
    public bool forceAvaliable;

    bool _available;
    public bool available
    {
        get { return _available; }
        set
        {
            _available = value;

            button.interactable = _available;
            // Needs button and image from Init. With a ColorTint transition the Button tints its
            // disabled state itself, so the image alpha is set only for other transitions.
            if (button.transition != Selectable.Transition.ColorTint)
            {
                Color tempColor = image.color;
                tempColor.a = _available ? 1 : 0.5f;
                image.color = tempColor;
            }
        }
    }

    Button button;
    Image image;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();

        if (levelIndex < 0 || levelIndex >= LevelManager.instance.levelsTotal)
        {
            Debug.LogError("Incorrect level index: " + levelIndex);
            return;
        }

        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            LevelManager.instance.currentLevel = levelIndex;
            Main.LoadSceneS("Game");
        });

        level = LevelManager.instance.GetLevelPrefs(levelIndex);

        available = forceAvaliable || level.available || Main.unlock;
        stars = level.stars;
    }

    Level level;

    /// <summary>
    /// Star n is lit when count is at least n: count 2 lights star1 and star2 and leaves star3 off.
    /// </summary>
    void SetStars(int count)
    {
        star1.sprite = (count > 0) ? starOn : starOff;
        star2.sprite = (count > 1) ? starOn : starOff;
        star3.sprite = (count > 2) ? starOn : starOff;
    }
}
