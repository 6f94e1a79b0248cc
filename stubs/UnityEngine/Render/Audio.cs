// Stand-in for UnityEngine.AudioClip and AudioSource (Unity audio): what is playing is kept, nothing is heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        [NonSerialized] bool playing;

        /// <summary>Set by Play on an active, enabled source; kept until Stop or Pause. False while the source is off.</summary>
        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play() { if (isActiveAndEnabled) playing = true; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;

        /// <summary>A sound laid over whatever plays: nothing to hear here, and isPlaying doesn't change.</summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}
