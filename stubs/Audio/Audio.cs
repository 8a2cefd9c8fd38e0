// Stands in for UnityEngine.AudioSource and AudioClip. There is no sound device: a source keeps
// its settings and play state (playing until stopped, paused, resumed) and nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [System.NonSerialized] bool playing, paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause() => paused = playing;

        public void UnPause() => paused = false;

        // A one-shot mixes over whatever plays and leaves no state behind.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }
}
