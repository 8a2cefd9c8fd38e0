/*
 * Shows the energy level as a row of point images, plus a cross image that is visible only at
 * zero; each image is shown or hidden by setting its color to white or clear. Init, run from
 * Start, draws the current state and subscribes to EnergyController. After that, UpdateView
 * changes only the points between the old count and the new one, with the count tracked in
 * currentVisiblePoints. While infinite energy is on, the row shows full.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyImageView : MonoBehaviour
{
    public Image[] points;
    public Image cross;
    private int currentVisiblePoints;
    private bool inited;

    public void UpdateView(int energyValue)
    {
        int pointCount = CalculateNumberOfPoints(energyValue, EnergyController.instance.maxEnergy);
        // Going down hides points starting from the top index, and the cross appears only when the
        // count reaches zero.
        if (currentVisiblePoints > pointCount)
        {
            for (int i = currentVisiblePoints - 1; i >= pointCount; i--)
            {
                this.HidePoint(i);
            }
            if (pointCount == 0)
            {
                this.ShowCross();
            }
        }
        else if (currentVisiblePoints < pointCount)
        {
            for (int i = currentVisiblePoints; i < pointCount; i++)
            {
                this.ShowPoint(i);
            }
            // Rising from zero is the only case in which the cross was showing.
            if (currentVisiblePoints == 0)
            {
                this.HideCross();
            }
        }
        currentVisiblePoints = pointCount;
    }

    private void ShowPoint(int value) {
        this.points[value].color = Color.white;
    }

    private void HidePoint(int value)
    {
        this.points[value].color = Color.clear;
    }

    private void ShowCross()
    {
        this.cross.color = Color.white; 
    }

    private void HideCross()
    {
        this.cross.color = Color.clear;
    }

    public void Init()
    {
        // A second call only logs, so the events are never subscribed twice.
        if (!this.inited)
        {
            this.currentVisiblePoints = CalculateNumberOfPoints(EnergyController.instance.GetEnergy(), EnergyController.instance.maxEnergy);
            for (int i = 0; i < points.Length; i++)
            {
                if (i < currentVisiblePoints)
                {
                    this.points[i].color = Color.white;
                }
                else
                {
                    this.points[i].color = Color.clear;
                }
            }
            if (currentVisiblePoints > 0)
            {
                this.cross.color = Color.clear;
            }
            else
            {
                this.cross.color = Color.white;
            }
            
            EnergyController.instance.OnChangeEnergyEvent += UpdateView;
            EnergyController.instance.OnInfinityEnergyEnabled += InfinityEnergyHandler;
            this.inited = true;
        }
        else
        {
            Debug.Log("EnergyImageView already inited");
        }
    }

    private void InfinityEnergyHandler(bool isInfinity)
    {
        if (isInfinity)
        {
            this.UpdateView(EnergyController.instance.maxEnergy);
        }
        else
        {
            this.UpdateView(EnergyController.instance.GetEnergy());
        }
    }

    /// <summary>
    /// Scales value to points.Length and rounds up, so with a positive max any positive energy
    /// shows at least one point. For example, with 5 points and max 10, energy 3 gives 1.5, which
    /// is shown as 2. Values above the max are capped at all points.
    /// </summary>
    private int CalculateNumberOfPoints(int value, int maxValue)
    {
        if (value == 0)
            return 0;
        float pointFloat = ((float)value / (float)maxValue);
        pointFloat *= points.Length;
        return Mathf.Min(points.Length, Mathf.CeilToInt(pointFloat));
    }

    void Start()
    {
        Init();
    }

    private void OnDestroy()
    {
        EnergyController.instance.OnChangeEnergyEvent -= UpdateView;
        EnergyController.instance.OnInfinityEnergyEnabled -= InfinityEnergyHandler;
    }
}
