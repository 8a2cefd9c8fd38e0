/*
 * Makes a sprite with a 2D collider act as a button through EventSystem pointer callbacks. A
 * pointer down marks it pressed, applies the press look (sprite swap or scale down) and raises
 * onDown; the press ends on click or when the pointer leaves, restoring the look and raising
 * onClick. The interactable setter shows the disabled state by a disabled sprite or by lowered
 * alpha.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[ExecuteInEditMode, RequireComponent(typeof(SpriteRenderer), typeof(Collider2D))]
public class WorldButton : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerExitHandler
{

    public enum Transition
    {
        None,
        SpriteSwap,
        Scale
    }

    const float disabledAlpha = 0.5f;

    public Transition transition;

    public Sprite normalSprite;
    public Sprite pressedSprite;
    public Sprite disabledSprite;

    [SerializeField, HideInInspector]
    bool _interactable = true;
    public float scaleFactor = 0.9f;

    public bool interactable
    {
        get { return _interactable; }
        set
        {
            _interactable = value;
            if (transition == Transition.SpriteSwap && disabledSprite != null)
            {
                // Re-enabling during a press restores the pressed sprite, not the normal one.
                spriteRenderer.sprite = value ? (pressed ? pressedSprite : normalSprite) : disabledSprite;
            }
            else
            {
                // Also taken for SpriteSwap when no disabledSprite is set; alpha becomes 1 or 0.5.
                Color tempColor = spriteRenderer.color;
                tempColor.a = value ? 1 : disabledAlpha;
                spriteRenderer.color = tempColor;
            }
        }
    }

    [SerializeField]
    public GOUnityEvent onDown;
    [SerializeField]
    public GOUnityEvent onClick;

    public SpriteRenderer spriteRenderer
    {
        get
        {
            // Looked up on first use, so the interactable setter and Awake get the renderer
            // whichever runs first.
            if (sr == null)
            {
                sr = GetComponent<SpriteRenderer>();
            }
            return sr;
        }
    }

    [HideInInspector]
    public bool pressed;

    SpriteRenderer sr;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (interactable)
            ButtonPress();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only a press not yet ended by leaving the button is clicked.
        if (interactable && pressed)
            ButtonClick();
    }

    /// <summary>
    /// Leaving during a press ends it like a click, restoring the look and raising onClick; pressed
    /// is then false, so a later click after re-entering does not fire.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        if (interactable && pressed)
            ButtonClick();
    }

    void Awake()
    {
        if (normalSprite == null)
        {
            // Without an explicit normal sprite, the sprite shown at Awake is the one restored
            // after a press.
            normalSprite = spriteRenderer.sprite;
        }

        if (transition == Transition.SpriteSwap && pressedSprite == null)
        {
            Debug.LogError(gameObject.name + ": Не указан спрайт нажатого состояния!");
        }
    }

    void ButtonPress()
    {
        pressed = true;

        switch (transition)
        {
            case Transition.None:
                {
                    break;
                }
            case Transition.SpriteSwap:
                {
                    spriteRenderer.sprite = pressedSprite;
                    break;
                }
            case Transition.Scale:
                {
                    // Press multiplies and release divides by the same factor: scale 1 with 0.9
                    // becomes 0.9, then back to 1, provided scaleFactor is unchanged in between.
                    transform.localScale *= scaleFactor;
                    break;
                }
        }

        onDown.Invoke(gameObject);
    }

    void ButtonClick()
    {
        pressed = false;

        switch (transition)
        {
            case Transition.None:
                {
                    break;
                }
            case Transition.SpriteSwap:
                {
                    spriteRenderer.sprite = normalSprite;
                    break;
                }
            case Transition.Scale:
                {
                    transform.localScale /= scaleFactor;
                    break;
                }
        }

        onClick.Invoke(gameObject);
    }

    [System.Serializable]
    public class GOUnityEvent : UnityEvent<GameObject>
    {
    }
}
