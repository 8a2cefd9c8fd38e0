/*
 * Holds inspector settings for an icon blip: its image, a start flag and a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlipIcon : MonoBehaviour
{
    public Image blipImage;
    public bool blipOnStart = true;
    public float blipTime = 0.1f;
}
