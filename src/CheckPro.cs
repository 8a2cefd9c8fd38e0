using UnityEngine;
using AMEvents;

public class CheckPro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (Main.payment == "pro")
		{
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
        // Polled every frame, so disabling ads mid-session also removes this object.
        if (Ad.Banner.IsAdDisabled()) {
            Destroy(this.gameObject);
        }
	}
}
