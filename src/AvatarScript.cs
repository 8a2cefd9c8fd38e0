/*
 * Shows an avatar texture in a UI Image, falling back to a default sprite, and resizes it through
 * an AspectRatioFitter so that width drives height.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarScript : MonoBehaviour
{
    public Sprite defaultSprite;

    private AspectRatioFitter thisAspectRatio;
    private RectTransform thisRectTransform;
    private Image image;

    private bool inited;

	void Start ()
    {
	    ChangeTexture(EquipmentScene.GetAvatar());
	}

    /// <summary>
    /// Caches the components only once; ChangeTexture calls it, so ChangeTexture works even before
    /// Start has run.
    /// </summary>
    public void Init()
    {
        if (inited) return;
        thisAspectRatio = GetComponent<AspectRatioFitter>();
        thisRectTransform = (RectTransform) transform;
        image = GetComponent<Image>();

        inited = true;
    }

    public void ChangeTexture(Texture2D tex)
    {
        Init();

        if (tex != null)
        {
			image.sprite = Sprite.Create(tex,new Rect(0,0,tex.width,tex.height),new Vector2(0.5f,0.5f));
        }
        else
        {
            image.sprite = defaultSprite;
        }
        
        // Width over height: a 200x100 texture gives 2, so the height follows at half the width.
        thisAspectRatio.aspectRatio = image.sprite.bounds.size.x / image.sprite.bounds.size.y;
        thisAspectRatio.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
    }
}
