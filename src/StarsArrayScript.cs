using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class StarsArrayScript : MonoBehaviour
{
    Image image;
    bool isInited;

    public Sprite[] spriteArray;


    void Init()
    {
        if (isInited) return;

        image = GetComponent<Image>();
        isInited = true;
    }

    public void setStars(int value)
    {
        Init();

        //if value big than length of array, or unsigned value
        if (value > spriteArray.Length || value < 0)
        {
            Debug.LogError("Incorrect stars value (" + value + ")");
            return;
        }

        //if value = 0 hide image
        if (value == 0)
        {
            image.enabled = false;
        }
        else
        {
            image.enabled = true;
            //else set sprite by index
            image.sprite = spriteArray[value - 1];
        }
    }
}
