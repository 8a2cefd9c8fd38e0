using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the fight scene's game: its popups and the pause. Leaving the scene gives time back to
/// the next one.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game instance;

    public PopupPanel pausePopup;
    public PopupPanel finishPopup;
    public PopupPanel shopPopup;
    public Button backButton;

    protected virtual void Awake()
    {
        instance = this;
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
        Time.timeScale = 1;
    }

    /// <summary>
    /// Hook for a finish of fixed results; the fight finishes through MyGame.Complete instead.
    /// </summary>
    protected virtual void LoadFinishData(bool success)
    {
    }

    /// <summary>
    /// Opens the pause popup and stops time after the delay (scaled seconds).
    /// </summary>
    public void InvokePause(float delay)
    {
        pausePopup.OpenPanel();
        Invoke("StopTime", delay);
    }

    void StopTime()
    {
        Time.timeScale = 0;
    }
}
