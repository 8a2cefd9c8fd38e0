/*
 * On click, shows only the localized "nextUpdate" text in a message popup.
 */
using UnityEngine;
using UnityEngine.UI;



public class MultiplayerButtonScript : MonoBehaviour {

	public void MultiplayerButtonClick()
	{
        MessagePopupManager.instance.simpleMessagePopup.ShowMessage(Localization.GetText("nextUpdate"));
	}
}
