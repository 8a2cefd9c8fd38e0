/*
 * Keeps one persistent countdown. While canOpenBanner is false and the game is not paused, timer
 * runs down in unscaled time; at zero, canOpenBanner turns true and timer resets to 120 seconds.
 */
using UnityEngine;

public class TimerBanner : MonoBehaviour
{
    #region Fields
    public bool canOpenBanner = true;
    public float timer = 120f;

    private static TimerBanner _instance;
    #endregion


    #region Properties
    public static TimerBanner instance
    {
        get { return _instance; }
    }
    #endregion


    #region Methods

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A newer instance replaces the existing one, destroying the older object.
            Destroy(_instance.gameObject);
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void Start()
    {
        timer = 120f;
    }

    private void Update()
    {
        if (Time.timeScale != 0)
        {
            if (!canOpenBanner && timer >= 0f)
            {
                timer -= Time.unscaledDeltaTime;
            }

            if (timer <= 0f)
            {
                canOpenBanner = true;
                timer = 120f;
            }
        }
        
    }
    #endregion
}
