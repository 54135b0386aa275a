/*
 * Serializable, Inspector-edited settings for one named clip: volume 0–1, pitch 0.1–3, looping,
 * mixer group, and a hidden AudioSource slot.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound 
{
    public string AudioName;
    public AudioClip _AudioClip;

    [Range(0f, 1f)]
    public float Volume;

    [Range(.1f, 3f)]
    public float Pitch;

    public bool Loop;

    public AudioMixerGroup Mixer;

    [HideInInspector]
    public AudioSource _AudioSource;
}
