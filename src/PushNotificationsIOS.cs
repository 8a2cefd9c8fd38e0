/*
 * Loads the "notification" text resource on start and keeps its lines in a private list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PushNotificationsIOS : MonoBehaviour { 
	private List<string> list = new List<string>();
	public string currentMessage;
	public int Hours = 12;
	int Minutes = 3;
	public bool test;
	
	void Start () { 
		list.Clear();
		currentMessage = null;
		TextAsset textAsset = Resources.Load( "notification" ) as TextAsset;
		// Splitting on '\n' alone leaves any '\r' on each entry, and a trailing newline adds an
		// empty last entry.
		string[] lines = textAsset.text.Split( '\n' );
		list.AddRange( lines );
	}

	void inv(){}
			
	void Update () {}
} 
