// Stand-in for Unity's audio (AudioClip, AudioSource): no sound, only the timing of playback.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        bool playing;
        float end, vol = 1f;

        // Kept within 0..1, as Unity does.
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }

        // Plays for clip.length / |pitch| seconds of game time.
        public bool isPlaying => playing && Time.time < end;

        public void Play()
        {
            playing = clip != null;
            if (playing) end = Time.time + clip.length / Math.Abs(pitch);
        }

        public void Stop() { playing = false; }
    }
}
