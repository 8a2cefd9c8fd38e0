/*
 * Raises onKeyPresssed on the frame the configured key goes down, or any key when anyKey is set,
 * but not while a Command, Alt or Control key is held or on a frame where a mouse button went
 * down.
 */
using UnityEngine;
using UnityEngine.Events;

public class KeyboardKeyEvent : MonoBehaviour
{
    public bool anyKey;

    public KeyCode keyCode;
    public UnityEvent onKeyPresssed;

	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKey(KeyCode.LeftCommand)
            || Input.GetKey(KeyCode.RightCommand)
            || Input.GetKey(KeyCode.LeftAlt)
            || Input.GetKey(KeyCode.RightAlt)
            || Input.GetKey(KeyCode.LeftControl)
            || Input.GetKey(KeyCode.RightControl)
            || Input.GetMouseButtonDown(0)
            || Input.GetMouseButtonDown(1)
            || Input.GetMouseButtonDown(2))
        {
            return;
        }

        if (enabled && gameObject.activeSelf)
        {
            if ((anyKey && Input.anyKeyDown) || (!anyKey && (Input.GetKeyDown(keyCode))))
            {
                onKeyPresssed.Invoke();
            }
        }
    }
}
