/*
 * Runs a short countdown with a spinning loader, during which the resurrect button can be pressed,
 * then disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RessurectPanel : MonoBehaviour {


    public Button ressurectButton;
    public Text ressurectTimer;
    public Image ressurectLoader;

    private float _WaitTimer = 4f;

    public void startTimer()
    {
        ressurectButton.interactable = true;
        ressurectLoader.gameObject.SetActive(true);
        ressurectTimer.gameObject.SetActive(true);
        _WaitTimer = 4f;
    }

    private void endTimer()
    {
        ressurectButton.interactable = false;
    }

    void FixedUpdate()
    {
        if (_WaitTimer > 0)
        {
            // Counts down at double speed, so 4 units last 2 seconds of fixed time; the field
            // starts at 4, so the countdown also runs before startTimer is called.
            _WaitTimer -= Time.fixedDeltaTime * 2f;
            TimerTick();
            ressurectLoader.rectTransform.Rotate(new Vector3(0, 0, -7.5f));
        }
        else
        {
            endTimer();
        }
    }

    private void TimerTick()
    {
        if (_WaitTimer < 0)
        {
            ressurectTimer.text = "0";
        }
        else
        {
            // The value is floored, so the label reads 3, 2, 1, then 0.
            ressurectTimer.text = Mathf.FloorToInt(_WaitTimer).ToString();
        }
    }
}
