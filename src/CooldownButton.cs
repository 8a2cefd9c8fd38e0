using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A booster button that rests for its cooldown (scaled seconds, so a pause holds it) after use.
/// </summary>
[RequireComponent(typeof(Button))]
public class CooldownButton : MonoBehaviour
{
    public float cooldown = 10f;

    private float timeLeft;

    public void StartCount()
    {
        timeLeft = cooldown;
        GetComponent<Button>().interactable = false;
    }

    void Update()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                GetComponent<Button>().interactable = true;
            }
        }
    }
}
