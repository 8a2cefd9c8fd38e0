/*
 * Exposes the Android notification's current message through a static property that caches the
 * first non-null result; on other platforms no notification object is made, so it stays null.
 */
using UnityEngine;

public class PushNotificationsWrapper : MonoBehaviour {
	
	static string _lastPushNoteText = null;
	public bool test;
	private string helpToInit;
	private PushNotificationAndroid android_notification;
	public int Hours = 12;
	public static string lastPushNoteText{
		get {
			// Null means nothing is cached yet, so each read searches the scene again.
			if ( _lastPushNoteText == null )
			{
				PushNotificationsWrapper wrapper = FindObjectOfType<PushNotificationsWrapper>();
				if ( wrapper != null )
				{
					_lastPushNoteText = wrapper.GetLastPushNote();
				}
			}
			return _lastPushNoteText;
		}
	}
	
	void Awake  () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// Hours is converted to seconds, so the default 12 gives 43200.
			if(!test)
				android_notification = new PushNotificationAndroid(Hours*60*60);
			else
				android_notification = new PushNotificationAndroid(180);
		}
	}
	
	string GetLastPushNote()
	{
		if(android_notification != null && android_notification.getSend())
		{
			return android_notification.currentMessage();
		}
		else 
			return null;
	}
	
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reading the property each frame keeps polling until a message arrives.
		helpToInit = lastPushNoteText;
	}
}
