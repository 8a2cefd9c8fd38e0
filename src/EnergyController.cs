using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's energy: one is spent to play a level, and while it is below maxEnergy one comes
/// back every energyInterval seconds, also for the time the game was closed. Made on first use
/// and kept across scenes.
/// </summary>
public class EnergyController : MonoBehaviour
{
    const string energyKey = "stickman_energy";
    const string timeLeftKey = "stickman_energyTimeLeft";
    const string savedAtKey = "stickman_energySavedAt";

    public int maxEnergy = 5;
    public float energyInterval = 300f;

    public event Action<int> OnChangeEnergyEvent;
    public event Action<bool> OnChangeTimerEnable;
    public event Action<int> OnChangeTimerIntValue;

    /// <summary>
    /// Raised for each view as it subscribes while energy is infinite (an unlocked build). The
    /// build does not change while the game runs, so no handler is kept for later.
    /// </summary>
    public event Action<bool> OnInfinityEnergyEnabled
    {
        add { if (GetIsInfinityEnergy()) value(true); }
        remove { }
    }

    public bool timerLaunched { get; private set; }

    private int energy;
    private float timeLeft;

    private static EnergyController _instance;
    public static EnergyController instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("EnergyController");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<EnergyController>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        energy = PlayerPrefs.GetInt(energyKey, maxEnergy);
        timeLeft = PlayerPrefs.GetFloat(timeLeftKey, energyInterval);
        timerLaunched = energy < maxEnergy && !GetIsInfinityEnergy();
        // Energy regained while the game was closed.
        if (PlayerPrefs.HasKey(savedAtKey))
        {
            DateTime savedAt = DateTime.Parse(PlayerPrefs.GetString(savedAtKey), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            Tick((float)(DateTime.UtcNow - savedAt).TotalSeconds);
        }
        Save();
    }

    void Update()
    {
        Tick(Time.unscaledDeltaTime);
    }

    /// <summary>
    /// Counts the timer down by the given seconds, giving back one energy each interval.
    /// </summary>
    void Tick(float seconds)
    {
        if (energy >= maxEnergy || GetIsInfinityEnergy())
        {
            return;
        }
        int shownSeconds = Mathf.CeilToInt(timeLeft);
        timeLeft -= seconds;
        while (timeLeft <= 0 && energy < maxEnergy)
        {
            timeLeft += energyInterval;
            SetEnergy(energy + 1);
        }
        if (energy >= maxEnergy)
        {
            timeLeft = energyInterval;
        }
        else if (Mathf.CeilToInt(timeLeft) != shownSeconds)
        {
            Remember();
            if (OnChangeTimerIntValue != null) OnChangeTimerIntValue(Mathf.CeilToInt(timeLeft));
        }
    }

    public int GetEnergy()
    {
        return energy;
    }

    public bool allowPlay
    {
        get { return GetIsInfinityEnergy() || energy > 0; }
    }

    /// <summary>
    /// Energy is infinite only in unlocked builds.
    /// </summary>
    public bool GetIsInfinityEnergy()
    {
        return AMConfigsParser.AMParseJsonConfig.GetAMBuildParams().unlock;
    }

    public float GetTimeToSpawnEnergy()
    {
        return timerLaunched ? timeLeft : 0;
    }

    public void AddEnergy(int value)
    {
        SetEnergy(energy + value);
    }

    /// <summary>
    /// Spends the energy of one level, while there is energy to spend.
    /// </summary>
    public void SpendEnergy()
    {
        if (!GetIsInfinityEnergy() && energy > 0)
        {
            SetEnergy(energy - 1);
        }
    }

    void SetEnergy(int value)
    {
        energy = value;
        bool launched = energy < maxEnergy && !GetIsInfinityEnergy();
        if (launched && !timerLaunched)
        {
            timeLeft = energyInterval;
        }
        Save();
        if (OnChangeEnergyEvent != null) OnChangeEnergyEvent(energy);
        if (launched != timerLaunched)
        {
            timerLaunched = launched;
            if (OnChangeTimerEnable != null) OnChangeTimerEnable(launched);
            if (launched && OnChangeTimerIntValue != null) OnChangeTimerIntValue(Mathf.CeilToInt(timeLeft));
        }
    }

    /// <summary>
    /// Keeps the energy and the timer with the time they were taken, for the time the game is closed.
    /// </summary>
    void Remember()
    {
        PlayerPrefs.SetInt(energyKey, energy);
        PlayerPrefs.SetFloat(timeLeftKey, timeLeft);
        PlayerPrefs.SetString(savedAtKey, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
    }

    void Save()
    {
        Remember();
        PlayerPrefs.Save();
    }
}
