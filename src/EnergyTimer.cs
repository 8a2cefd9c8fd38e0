/*
 * Shows the countdown to the next energy as mm:ss in this object's Text, and is visible only while
 * energy is exactly zero. Start applies the controller's current timer state, seconds and energy,
 * then subscribes to its timer-enable, timer-value and energy events, which OnDestroy
 * unsubscribes. Values are written only while timerLaunched is set; turning the timer off resets
 * the text to 00:00.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyTimer : MonoBehaviour {
	
	private Text timerText;
	private bool timerLaunched;
	
	// Use this for initialization
	void Start () {
		timerText = GetComponent<Text>();
		// The enable state is applied first, so the value call below sees the current
		// timerLaunched; the remaining time is cast to int, dropping any fraction.
		ChangeTimerEnableHandler(EnergyController.instance.timerLaunched);
        ChangeTimerValueHandler((int)EnergyController.instance.GetTimeToSpawnEnergy());
        ChangeEnergyEventHandler(EnergyController.instance.GetEnergy());
		timerLaunched = EnergyController.instance.timerLaunched;
		
		EnergyController.instance.OnChangeTimerEnable += ChangeTimerEnableHandler;
		EnergyController.instance.OnChangeTimerIntValue += ChangeTimerValueHandler;
        EnergyController.instance.OnChangeEnergyEvent += ChangeEnergyEventHandler;
	}

    void ChangeEnergyEventHandler(int value)
    {
        if (value == 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
	
	void ChangeTimerEnableHandler(bool value)
	{
		timerLaunched = value;
		if (value == false)
		{
			timerText.text = "00:00";
		}
	}
	
	void ChangeTimerValueHandler(int val)
	{
		if (timerLaunched)
		{
			// Splits seconds into minutes and remainder: 125 shows "02:05".
			timerText.text = string.Format("{0:00}:{1:00}", val / 60, val % 60);
		}
	}
	
	void OnDestroy()
	{
		EnergyController.instance.OnChangeTimerEnable -= ChangeTimerEnableHandler;
		EnergyController.instance.OnChangeTimerIntValue -= ChangeTimerValueHandler;
        EnergyController.instance.OnChangeEnergyEvent -= ChangeEnergyEventHandler;
	}
}
