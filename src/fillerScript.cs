using UnityEngine;

/// <summary>
/// Fill bar that crops its sprite vertically to show a fraction.
/// </summary>
public class fillerScript : MonoBehaviour {

    public int max = 100;
    public int min = 0;
    private float innervalue = 0;
    private float fillWidth, fillHeight;
    private SpriteRenderer fill;
    private bool inited = false;
    private float lastvalue = float.NegativeInfinity;

	public void UpdateFill(float damage) {
        // Input is scaled by 100, so 0.35 maps to 35 on the min..max scale; with 0..100 that is a
        // 35% fill.
        damage *= 100;

        if(damage <= min) {
            innervalue = 0;
        } else if(damage >= max) {
            innervalue = 1;
        } else {
            innervalue = (damage - min) / (max - min);
        }

        Rect uvpos = new Rect(0, 0, fillWidth, Mathf.Max(0, (innervalue * fillHeight)));
        // Creates a new sprite on every call and destroys the one it replaces. The pivot y of
        // 0.5/innervalue keeps the bar's position fixed as its height changes.
        Sprite oldSprite = fill.sprite;
        fill.sprite = Sprite.Create(oldSprite.texture, uvpos, new Vector2(0.5f, innervalue > 0 ? 0.5f/innervalue : 0));
        Destroy(oldSprite);
    }

    void Start() {
        Init();
    }

    void Init() {
        fill = gameObject.GetComponent<SpriteRenderer>();
        fillWidth = fill.sprite.rect.width;
        fillHeight = fill.sprite.rect.height;
        Rect uvpos = new Rect(0, 0, fillWidth, 0);
        // Starts empty: zero-height rect with a bottom pivot.
        fill.sprite = Sprite.Create(fill.sprite.texture, uvpos, new Vector2(0.5f, 0f));
    }

}
