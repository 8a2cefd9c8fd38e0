/*
 * Removes its own game object at start when Main.payment is "pro".
 */
using UnityEngine;

public class CrystalBuyButton : MonoBehaviour {
	void Start () {
		if (Main.payment == "pro")
		{
			Destroy(this.gameObject);
		}
	}
	
	void Update () {
	}
}
