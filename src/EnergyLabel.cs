/*
 * Shows the current energy count in this object's Text and hides the object when energy is zero or
 * below or infinite energy is on. Start applies the current state, subscribes to
 * EnergyController's energy and infinity events, which OnDestroy unsubscribes, and schedules one
 * more refresh after 0.05 seconds. Update also refreshes every frame while the object is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyLabel : MonoBehaviour {

	private Text energyLabel;
	
	void Start () {
		if (energyLabel == null)
		{
			energyLabel = GetComponent<Text>();
		}
		
		UpdateEnergyHandler(EnergyController.instance.GetEnergy());
		
        UpdateInfinityEnergyHandler(EnergyController.instance.GetIsInfinityEnergy());
		
		EnergyController.instance.OnChangeEnergyEvent += UpdateEnergyHandler;
        EnergyController.instance.OnInfinityEnergyEnabled += UpdateInfinityEnergyHandler;
		
		Invoke("kostil", 0.05f);
	}
	
	void UpdateEnergyHandler(int value)
	{
        // Zero or less, or infinite energy, hides the label, and a hidden object gets no Update
        // calls, so only an energy event shows it again.
        if (value > 0 && !EnergyController.instance.GetIsInfinityEnergy())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

		energyLabel.text = value.ToString();
	}
	
	void kostil()
	{
		UpdateEnergyHandler(EnergyController.instance.GetEnergy());
	}

    private void UpdateInfinityEnergyHandler(bool value)
    {
        // When infinity is switched off, this shows the object even at zero energy, until the
        // refresh in the next Update hides it again.
        gameObject.SetActive(!value);
    }
	
	void Update()
	{
		kostil();
	}
	
	void OnDestroy()
	{
		EnergyController.instance.OnChangeEnergyEvent -= UpdateEnergyHandler;

        EnergyController.instance.OnInfinityEnergyEnabled -= UpdateInfinityEnergyHandler;
	}
}
