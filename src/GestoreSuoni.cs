/*
 * Plays a clip on one audio source picked by index, replacing what it was playing, with the pitch
 * shifted at random by up to randomPitch either way. waitForComplete skips the call while that
 * channel is busy.
 */
using UnityEngine;

public class GestoreSuoni : Singleton<GestoreSuoni> {
    public AudioSource[] canali;

    protected GestoreSuoni() { }

    public void Play(AudioClip clip, float pitch = 1f, float randomPitch = 0, float volume = 1f, int channel = 0, bool waitForComplete = false)
    {
        if (waitForComplete && canali[channel].isPlaying) { return; }

        pitch += Random.Range(-randomPitch, randomPitch);

        canali[channel].pitch = pitch;
        canali[channel].volume = volume;
        canali[channel].clip = clip;
        canali[channel].Play();
    }
}
