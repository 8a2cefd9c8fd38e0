/*
 * Shows the sprite for a star count, indexing starsAndCup directly by value, and hides the object
 * at zero. Values outside 0 to Length-1 throw, e.g. 4 with four sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishStarCup : MonoBehaviour {
	public Sprite[] starsAndCup;
	
	private Image image;
	private bool inited = false;
	
	void Init() {
		if (!inited) {
			image = GetComponent<Image>();
			inited = true;
		}
	}
	
	public void SetStars (int value) {
		Init();
		
		if (value == 0) {
			gameObject.SetActive(false);
		}
		else {
			gameObject.SetActive(true);
		}
		
		if ((value >= 0) && (value < starsAndCup.Length)) {
			image.sprite = starsAndCup[value];
		}
		else {
			throw new System.Exception("Wrong number of stars: " + value + ". Max value is " + starsAndCup.Length);
		}
	}
}
