/*
 * Drives the sound and music controls. The sliders set the volumes through ChangeSoundVolume and
 * ChangeMusicVolume, which also swap the button sprites, and the buttons toggle mute. Muting saves
 * the previous level in PlayerPrefs so that a second click restores it. The sliders are optional;
 * without them, the buttons change the volume directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickmanSoundPanel : MonoBehaviour
{
    public Slider SoundSlider;
    public Slider MusicSlider;

    public Button SoundButton;
    public Button MusicButton;

    public Sprite SoundOn, SoundOff;
    public Sprite MusicOn, MusicOff;

    private Image SoundButtonImage;
    private Image MusicButtonImage;

    public static float lastSoundVolume
    {
        // With nothing saved, falls back to the current volume if it is audible, otherwise to 0.5.
        get { return PlayerPrefs.GetFloat("stickmanLastSoundVolume", NTSound.volume > 0.001 ? NTSound.volume : 0.5f); }
        set
        {
            // Stored clamped to 0..1 and saved at once.
            PlayerPrefs.SetFloat("stickmanLastSoundVolume", Mathf.Clamp01(value));
            PlayerPrefs.Save();
        }
    }

    public static float lastMusicVolume
    {
        get { return PlayerPrefs.GetFloat("stickmanLastMusicVolume", NTMusic.volume > 0.001 ? NTMusic.volume : 0.5f); }
        set
        {
            PlayerPrefs.SetFloat("stickmanLastMusicVolume", Mathf.Clamp01(value));
            PlayerPrefs.Save();
        }
    }

    // Use this for initialization
    void Start()
    {
        SoundButtonImage = SoundButton.GetComponent<Image>();
        MusicButtonImage = MusicButton.GetComponent<Image>();

        if (SoundSlider != null)
        {
            // Adds the code listener only when none was set in the inspector, so a slider change
            // is not handled twice.
            if (SoundSlider.onValueChanged.GetPersistentEventCount() == 0)
            {
                SoundSlider.onValueChanged.AddListener(ChangeSoundVolume);
            }
            SoundSlider.value = NTSound.volume;
        }

        if (MusicSlider != null)
        {
            if (MusicSlider.onValueChanged.GetPersistentEventCount() == 0)
            {
                MusicSlider.onValueChanged.AddListener(ChangeMusicVolume);
            }
            MusicSlider.value = NTMusic.volume;
        }

        // Called directly so the button sprites match the current volumes even when a slider is
        // absent or its value did not change.
        ChangeSoundVolume(NTSound.volume);
        ChangeMusicVolume(NTMusic.volume);
    }

    public void SoundButtonClick()
    {
        if (SoundSlider != null)
        {
            // Toggles mute. For example, at 0.7 a click saves 0.7 and sets the slider to 0, whose
            // change event mutes; the next click restores 0.7. Any value below 0.01 counts as
            // muted.
            if (SoundSlider.value < 0.01f)
            {
                SoundSlider.value = lastSoundVolume;
            }
            else
            {
                lastSoundVolume = SoundSlider.value;
                SoundSlider.value = 0;
            }
        }
        else
        {
            if (NTSound.volume < 0.01f)
            {
                ChangeSoundVolume(lastSoundVolume);
            }
            else
            {
                lastSoundVolume = NTSound.volume;
                ChangeSoundVolume(0);
            }
        }
    }

    public void ChangeSoundVolume(float newValue)
    {
        newValue = Mathf.Clamp01(newValue);
        // Sprites switch only between the on and off pair, so a sprite other than those two is
        // left as it is.
        if (newValue == 0 && SoundButtonImage.sprite == SoundOn)
        {
            SoundButtonImage.sprite = SoundOff;
        }
        if (newValue > 0 && SoundButtonImage.sprite == SoundOff)
        {
            SoundButtonImage.sprite = SoundOn;
        }
        NTSound.volume = newValue;
    }

    /// <summary>
    /// Same toggle as SoundButtonClick, for music.
    /// </summary>
    public void MusicButtonClick()
    {
        if (MusicSlider != null)
        {
            if (MusicSlider.value < 0.01f)
            {
                MusicSlider.value = lastMusicVolume;
            }
            else
            {
                lastMusicVolume = MusicSlider.value;
                MusicSlider.value = 0;
            }
        }
        else
        {
            if (NTMusic.volume < 0.01f)
            {
                ChangeMusicVolume(lastMusicVolume);
            }
            else
            {
                lastMusicVolume = NTMusic.volume;
                ChangeMusicVolume(0);
            }
        }
    }

    public void ChangeMusicVolume(float newValue)
    {
        // Same clamping and sprite rule as ChangeSoundVolume.
        newValue = Mathf.Clamp01(newValue);
        if (newValue == 0 && MusicButtonImage.sprite == MusicOn)
        {
            MusicButtonImage.sprite = MusicOff;
        }
        if (newValue > 0 && MusicButtonImage.sprite == MusicOff)
        {
            MusicButtonImage.sprite = MusicOn;
        }
        NTMusic.volume = newValue;
    }
}
