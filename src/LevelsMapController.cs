/*
 * Watches a horizontal map scroll and raises OnCurrentThemeChanged when the scroll position
 * crosses into another theme band.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelsMapController : MonoBehaviour
{
    public ScrollRect scrollRect;
    private int currentTheme;
    private int max;
    private float[] border;

    public event Action<int> OnCurrentThemeChanged;

    void Start()
    {
        scrollRect.normalizedPosition = Vector2.zero;
        max = StickmanLevelManager.CountThemes();
        border = new[] {0.3f, 0.6f, 0.9f};
        scrollRect.onValueChanged.AddListener(CheckPosition);
        CheckPosition(scrollRect.normalizedPosition);
    }

    private void CheckPosition(Vector2 position)
    {
        // Themes are 1-based: an x below 0.3 gives 1, 0.45 gives 2, and 0.9 or more gives 4.
        int i = 0;
        for (; i < border.Length; i++)
        {
            if (position.x < border[i]) break;
        }
        i++;
        // currentTheme starts at 0, so the first check in Start always fires the event.
        if (currentTheme != i)
        {
            ChangeThemeIndex(i);
        }
    }

    private void ChangeThemeIndex(int newValue)
    {
        currentTheme = newValue;
        if (OnCurrentThemeChanged != null) OnCurrentThemeChanged(newValue);
    }
}
