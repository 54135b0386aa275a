/*
 * Keeps one persistent audio object that gives each configured sound and music entry its own
 * AudioSource, then plays the music tracks in sequence and effects by name. Awake builds the
 * sources and starts the first track. Start then schedules a once-a-second check that moves to the
 * next track when the current one stops.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public Sound[] Sounds;
    public Sound[] Musics;
    private int SoundTrackNum;

    public static AudioManager InstanceAudio;
    void Awake()
    {
        // The first instance becomes the shared one; any later copy destroys itself before adding
        // sources, so the music already playing carries on.
        if(InstanceAudio == null)
        {
            InstanceAudio = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        // Each entry gets a separate AudioSource on this object, so effects can overlap and keep
        // their own volume, pitch, loop and mixer group.
        foreach (Sound Sound in Sounds)
        {
            Sound._AudioSource = gameObject.AddComponent<AudioSource>();
            Sound._AudioSource.clip = Sound._AudioClip;
            Sound._AudioSource.volume = Sound.Volume;
            Sound._AudioSource.pitch = Sound.Pitch;
            Sound._AudioSource.loop = Sound.Loop;
            Sound._AudioSource.outputAudioMixerGroup = Sound.Mixer;

        }

        foreach (Sound Music in Musics)
        {
            Music._AudioSource = gameObject.AddComponent<AudioSource>();
            Music._AudioSource.clip = Music._AudioClip;
            Music._AudioSource.volume = Music.Volume;
            Music._AudioSource.pitch = Music.Pitch;
            Music._AudioSource.loop = Music.Loop;
            Music._AudioSource.outputAudioMixerGroup = Music.Mixer;
        }

        SoundTrackNum = 0;
        if(Musics[SoundTrackNum] != null)
        {
            Musics[SoundTrackNum]._AudioSource.Play();
        }
    }

    void Start()
    {
        // Polls once a second, starting after one second, rather than every frame.
        InvokeRepeating("PlayMusic", 1, 1);
    }

    void PlayMusic()
    {
        if(!Musics[SoundTrackNum]._AudioSource.isPlaying)
        {
            // Wraps to the first track after the last: with three tracks the order runs 0, 1, 2,
            // 0.
            if(SoundTrackNum + 1 < Musics.Length)
            {
                SoundTrackNum += 1;
            }
            else
            {
                SoundTrackNum = 0;
            }

            if(Musics[SoundTrackNum] != null)
            {
                Musics[SoundTrackNum]._AudioSource.Play();
            }
        }
    }

    public void PlaySound(string AudioName)
    {
        // Takes the first entry whose name matches exactly; an unknown name plays nothing.
        Sound S = System.Array.Find(Sounds, fsound => fsound.AudioName == AudioName);
        if(S == null)
        {
            return;
        }
        S._AudioSource.Play();
    }
}
