/*
 * Wraps a slot button whose own Image is the background and whose first child's Image is the item
 * icon. Awake caches these components once through Init. A null icon sprite hides the icon rather
 * than being assigned.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button), typeof(Image))]
public class EquipmentIconButton : MonoBehaviour {
	public Button button { get; private set; }
	
	Image back;
	Image icon;
	
	bool inited = false;
	
	void Init()
	{
		if (inited)
		{
			return;
		}
		
		inited = true;
		
		button = GetComponent<Button>();
		back = GetComponent<Image>();
		icon = transform.GetChild(0).GetComponent<Image>();
	}
	
	void Awake()
	{
		Init();
	}
	
	public void ChangeIcon (Sprite newSprite)
	{
		if (newSprite == null)
		{
			icon.enabled = false;
		}
		else
		{
			icon.enabled = true;
			icon.sprite = newSprite;
		}
	}
	
	public void ChangeBack (Sprite newBack)
	{
		back.sprite = newBack;
	}
}
