/*
 * Shows a UI text at full opacity, holds it for about three seconds and then fades it out, while
 * Hide clears it at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HintLabel : MonoBehaviour {
	public Text thisText;

	void Awake () {
    }

    public void Hide()
    {
        Color c = thisText.color;
        c.a = 0;
        thisText.color = c;
    }

    public void Show()
    {
        Debug.Log("hint");
        Debug.Log(thisText.name);
        Color c = thisText.color;
        c.a = 1;
        thisText.color = c;
        
        // An earlier Fade is stopped, so only the new one lowers alpha.
        StopAllCoroutines();
        StartCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        Color c = thisText.color;
        float showtime = 3;
        while (showtime > 0)
        {
            // Scaling by timeScale keeps the hold from counting down while the game is paused at
            // timeScale 0.
            showtime -= (Time.deltaTime * Time.timeScale);
            yield return null;
        }

        float fadetime = 3f;
        float delta = 1 / fadetime;
        // With delta at one third, alpha falls from 1 to 0 over about three seconds of scaled
        // time.
        while (c.a > 0)
        {
            c.a -= Time.deltaTime * Time.timeScale * delta;
            thisText.color = c;
            yield return null;
        }

    }

}
