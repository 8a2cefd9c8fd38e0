/*
 * Pause menu: it shows the localized pause label, goes back to the Levels scene, or reloads the
 * current scene when energy allows play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyPause : MonoBehaviour {
	public Text PauseLabel; 

	// Use this for initialization
	void Start () {
		PauseLabel.text = Localization.GetText ("pause");
	}


	public void MenuClick(){
		Main.LoadSceneS("Levels", true);
	}

	public void RestartClick(){
        if (EnergyController.instance.allowPlay)
        {
            Main.RemoveBackAction();
            Main.RemoveBackAction();
            Main.LoadSceneS(SceneManager.GetActiveScene().name, false);
        }
        else
        {
            MessagePopupManager.ShowNotEnoughEnergyPopup();
        }

    }
}
