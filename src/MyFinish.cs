using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The finish popup: the stars won (0 is a loss) and, on a win, the level's rewards for the stars
/// new over those saved, which are added to the profile along with the stars and the level passed.
/// </summary>
[RequireComponent(typeof(PopupPanel))]
public class MyFinish : MonoBehaviour
{
    public FinishStarCup starCup;
    public Text goldLabel;
    public Text crystalLabel;
    public Text expierenceLabel;

    public void ShowFinish(int stars)
    {
        starCup.SetStars(stars);
        int gold = 0, crystal = 0, expierence = 0;
        if (stars > 0)
        {
            int level = StickmanLevelManager.currentLevelNumber;
            LevelInfo info = StickmanLevelManager.GetLevelInfo(level);
            int savedStars = StickmanLevelManager.GetStars(level);
            gold = info.GetGoldReward(savedStars, stars);
            crystal = info.GetCrystalReward(savedStars, stars);
            expierence = info.GetExpierenceReward(savedStars, stars);
            PlayerStickmanProfile.AddGold(gold);
            PlayerStickmanProfile.AddCrystal(crystal);
            PlayerStickmanProfile.AddExpierence(expierence);
            LevelManager.instance.CompleteLevel(stars);
        }
        goldLabel.text = gold.ToString();
        crystalLabel.text = crystal.ToString();
        expierenceLabel.text = expierence.ToString();
        GetComponent<PopupPanel>().OpenPanel(false);
    }
}
