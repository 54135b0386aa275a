/*
 * Slider and dropdown callbacks that write the music and sound-effect levels to exposed mixer
 * parameters and set the quality level by index.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
public class Settings : MonoBehaviour
{
    public AudioMixer VolumeController;
    public Slider SFXAudioSlider;
    public Slider MusicAudioSlider;
    public Dropdown QulityDrop;


    public void SetMusicVolume(float MusicVolumeValue)
    {
        VolumeController.SetFloat("MusicVolume", MusicVolumeValue);
    }

    public void SetSFXVolume(float SFXVolumeValue)
    {
        VolumeController.SetFloat("SFXVolume", SFXVolumeValue);
    }

    public void SetQuality(int QualityIndex)
    {
        QualitySettings.SetQualityLevel(QualityIndex);
    }

    /// <summary>
    /// Sets the controls and then calls the setters directly, so the defaults take effect even if
    /// the controls send no change events.
    /// </summary>
    public void ResetOption()
    {
        SFXAudioSlider.value = 0;
        MusicAudioSlider.value = 0;
        QulityDrop.value = 2;
        SetMusicVolume(0f);
        SetSFXVolume(0f);
        SetQuality(2);

    }

}
