// Stands in for the Android local-notification plug-in (PushNotificationAndroid): it schedules one
// line of the `notification` text resource (one message a line, picked at random) to be sent the
// given number of seconds later; getSend tells whether it has gone, currentMessage what it says.
using System;
using UnityEngine;

public class PushNotificationAndroid
{
    readonly float sendAt;
    readonly string message;

    public PushNotificationAndroid(int seconds)
    {
        sendAt = Time.realtimeSinceStartup + seconds;
        TextAsset lines = Resources.Load<TextAsset>("notification");
        string[] messages = lines == null ? new string[0]
            : Array.FindAll(lines.text.Replace("\r", "").Split('\n'), l => l.Trim().Length > 0);
        message = messages.Length > 0 ? messages[UnityEngine.Random.Range(0, messages.Length)] : null;
    }

    public bool getSend() => message != null && Time.realtimeSinceStartup >= sendAt;

    public string currentMessage() => message;
}
