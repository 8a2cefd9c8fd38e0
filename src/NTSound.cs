/*
 * Registers each sound object in a static table keyed by its GameObject name, so code can fetch
 * and play sounds by name. Volume is the saved global sound volume times each object's local
 * volume, and setting the global value updates every registered source. Static helpers pause,
 * resume or stop the looping sources.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class NTSound : MonoBehaviour {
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

	private static Dictionary<string, NTSound> dictionary;

	public static NTSound GetSound (string name)
	{
		// A missing name logs an error and returns null, so callers must check the result.
		if (!dictionary.ContainsKey(name))
		{
			Debug.LogError("NTSound " + name + " not found in scene!");
			return null;
		}

		return dictionary[name];
	}

	public static float volume
	{
		set
		{
			value = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("sound_volume", value);

			foreach (KeyValuePair<string, NTSound> item in dictionary)
			{
				item.Value.audio.volume = value * item.Value.localVolume;
			}
		}
		get { return PlayerPrefs.GetFloat("sound_volume", 0.5f); }
	}

	void Awake ()
	{
		if (dictionary == null)
		{
			dictionary = new Dictionary<string, NTSound>();
		}

		// When two objects share a name, the first one to awaken stays registered, and later ones
		// cannot be reached by name.
		if (!dictionary.ContainsKey(gameObject.name))
		{
			dictionary.Add(gameObject.name, this);
		}

		audio.playOnAwake = false;
		audio.spatialBlend = 0;
		audio.volume = volume * localVolume;
	}

	public void PlayOneShot ()
    {
        audio.loop = false;
		// PlayOneShot lets repeated calls overlap instead of cutting off the previous play.
		audio.PlayOneShot(audio.clip);
	}

	public void PlayLoop ()
	{
		audio.loop = true;
		audio.Play();
	}

	public void Stop ()
	{
		audio.Stop();
	}

	void OnDestroy ()
	{
		// Only the object registered under the name takes it off; a duplicate never held it.
		NTSound registered;
		if (dictionary.TryGetValue(gameObject.name, out registered) && registered == this)
			dictionary.Remove(gameObject.name);
	}

	public static void PauseAllLoops ()
	{
		if (dictionary != null)
		{
			foreach (KeyValuePair<string, NTSound> item in dictionary)
			{
				if (item.Value.audio.isPlaying && item.Value.audio.loop)
				{
					item.Value.audio.Pause();
				}
			}
		}
	}

	public static void UnpauseAllLoops ()
	{
		if (dictionary != null)
		{
			foreach (KeyValuePair<string, NTSound> item in dictionary)
			{
				// Unlike the pause and stop helpers, this does not check isPlaying, so every
				// looping source gets UnPause.
				if (item.Value.audio.loop)
				{
					item.Value.audio.UnPause();
				}
			}
		}
	}

	public static void StopAllLoops ()
	{
		if (dictionary != null)
		{
			foreach (KeyValuePair<string, NTSound> item in dictionary)
			{
				if (item.Value.audio.isPlaying && item.Value.audio.loop)
				{
					item.Value.Stop();
				}
			}
		}
	}
}
