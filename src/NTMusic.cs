/*
 * Plays looping background music that survives scene loads, keeping one live instance. A newly
 * awakened copy with the same clip and local volume removes itself, while a different one replaces
 * the old instance. The effective volume is the saved global music volume times each object's
 * local volume.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class NTMusic : MonoBehaviour {
	public UnityEngine.AudioSource audio
	{
		get
		{
			if(_audio==null) _audio = GetComponent<AudioSource>();
			return _audio;
		}
	}
	private AudioSource _audio = null;

	public float localVolume
	{
		set
		{
			_localVolume = value;
			audio.volume = volume * _localVolume;
		}
		get { return _localVolume; }
	}
	[SerializeField]
	private float _localVolume = 1f;

	public static bool playing
	{
		get { return _playing; }
	}
	private static bool _playing = false;

	private static NTMusic _instance = null;
	public static NTMusic instance
	{
		get { return _instance; }
	}

	public static float volume
	{
		set
		{
			value = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("music_volume", value);
			// Needs a live instance, since the new volume is applied to it.
			_instance.audio.volume = value * _instance.localVolume;
		}
		get { return PlayerPrefs.GetFloat("music_volume", 0.5f); }
	}

	void Awake ()
	{
		audio.playOnAwake = false;
		audio.loop = true;
		audio.spatialBlend = 0;
		audio.volume = volume * localVolume;

		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
			Play();
		}
		else if (_instance.audio.clip == audio.clip && _instance.localVolume == localVolume)
		{
			Destroy(gameObject);
		}
		else
		{
			Stop();
			Destroy(_instance.gameObject);
			_instance = this;
			DontDestroyOnLoad(gameObject);
			Play();
		}
	}

	public void Play ()
	{
		// After a Pause, the static flag stays set while the source is silent, so Play resumes
		// where the music stopped instead of restarting it.
		if (_playing && !audio.isPlaying)
		{
			audio.volume = volume * localVolume;
			audio.UnPause();
			return;
		}

		_playing = true;
		audio.volume = volume * localVolume;
		audio.Play();
	}

	public void Pause ()
	{
		audio.Pause();
	}

	public void UnPause ()
	{
		audio.volume = volume * localVolume;
		audio.UnPause();
	}

	public void Stop ()
	{
		audio.Stop();
		_playing = false;
	}

	public void SetAudioClip (AudioClip clip)
	{
		if (playing)
		{
			audio.Stop();
		}

		audio.clip = clip;

		if (playing)
		{
			audio.Play();
		}
	}
}
