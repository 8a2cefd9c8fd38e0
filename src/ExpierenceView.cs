/*
 * Shows the player's level and experience. The slider runs from the experience at which the
 * current level starts to the point where the next level begins, and at level 10 the bar is pinned
 * full. It updates on the profile's level-up and experience events.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpierenceView : MonoBehaviour 
{
    public Slider expierenceProgressBar;
    public Image expProgressImg;
    public Text stickmanLevel;
    int min;
    int max = 1;

    /// <summary>
    /// For example, if a level starts at 200 and the next at 350, experience 260 fills 60 of the
    /// bar's 150.
    /// </summary>
    private void UpdateProgressLimits (int currentValue)
    {
        int level = AllXmlParameters.baseParametersInfo.GetLevelNumber(currentValue);
        min = AllXmlParameters.baseParametersInfo.GetBaseParameters(level).expierence;
        // Level 10 reads no next level; instead its range ends 1000 above its start.
        if (level == 10)
        {
            max = min + 1000;
        }
        else
        {
            max = AllXmlParameters.baseParametersInfo.GetBaseParameters(level + 1).expierence;
        }
        expierenceProgressBar.minValue = min;
        expierenceProgressBar.maxValue = max;
    }

    void Awake()
    {
        int currentExp = PlayerStickmanProfile.currentExpierence;
        UpdateLevelHandler(PlayerStickmanProfile.PlayerLevel);
        stickmanLevel.text = PlayerStickmanProfile.PlayerLevel.ToString();
        UpdateProgressLimits(currentExp);
        expierenceProgressBar.value = currentExp;
        // Last, so that level 10's full bar stands.
        UpdateExpierenceValue(currentExp);

        PlayerStickmanProfile.OnLevelUp += UpdateLevelHandler;
        PlayerStickmanProfile.OnExpierenceChange += UpdateExpierenceValue;
    }

    private void UpdateLevelHandler(int newLevel)
    {
        stickmanLevel.text = newLevel.ToString();
        UpdateProgressLimits(PlayerStickmanProfile.currentExpierence);
    }

    private void UpdateExpierenceValue(int newValue)
    {
        // The limits are set first because the slider clamps its value to the current range.
        UpdateProgressLimits(newValue);
        expierenceProgressBar.value = newValue;
        int level = AllXmlParameters.baseParametersInfo.GetLevelNumber(newValue);
        // At level 10 the range is replaced by 0 to 1 and the bar is filled.
        if (level == 10)
        {
            expierenceProgressBar.minValue = 0;
            expierenceProgressBar.maxValue = 1;
            expierenceProgressBar.value = 1;
        }
    }

    void OnDestroy()
    {
		PlayerStickmanProfile.OnLevelUp -= UpdateLevelHandler;
		PlayerStickmanProfile.OnExpierenceChange -= UpdateExpierenceValue;
    }
}
