/*
 * Drives one level-select button: its number label, whether it can be pressed (with matching
 * sprite and text colour) and its star display. Every public entry calls Init first. Init looks up
 * the Button, the Image, the child Text and the child StarsArrayScript and caches them, so callers
 * can use the button before Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button), typeof(Image))]
public class LevelButtonScript : MonoBehaviour
{
    StarsArrayScript stars;
    Button levelButton;
    Image buttonImage;
    Text levelText;

    public Sprite activeSprite;
    public Sprite inactiveSprite;

    public Color activeColor;
    public Color inactiveColor;

    bool isInited;

    void Awake()
    {
        Init();
    }

    public void SetLevelNumber(int value)
    {
        Init();
        levelText.text = value.ToString();
    }

    public bool interactible
    {
        set
        {
            // Init comes first, so this works before Awake as well.
            Init();

            //set button interactable
            levelButton.interactable = value;

            //set sprite state
            if (value)
            {
                buttonImage.sprite = activeSprite;
                levelText.color = activeColor;
            }
            else
            {
                buttonImage.sprite = inactiveSprite;
                levelText.color = inactiveColor;
            }
        }

        get
        {
            // Unlike the setter, the getter does not call Init.
            return levelButton.interactable;
        }
    }

    public void Init()
    {
        // isInited is set only after both child lookups succeed, so a failed lookup is tried again
        // on each later call.
        if (isInited) return;

        //get Button component
        levelButton = GetComponent<Button>();

        //get button image
        buttonImage = GetComponent<Image>();

        //get level text
        levelText = GetComponentInChildren<Text>();
        if (levelText == null)
        {
            Debug.LogError("Can not initialize object " + name + ". Can't find <Text> in children");
            return;
        }

        //get stars
        stars = GetComponentInChildren<StarsArrayScript>();
        if (stars == null)
        {
            Debug.LogError("Can not initialize object " + name + ". Can't find <StarsArrayScript> in children");
            return;
        }

        isInited = true;
    }

    public Button GetButton()
    {
        Init();
        return levelButton;
    }

    public void SetStars(int value)
    {
        Init();
        // StarsArrayScript hides its image for 0 and otherwise shows sprite value-1. For example,
        // 2 stars shows spriteArray[1].
        stars.setStars(value);
    }
}
