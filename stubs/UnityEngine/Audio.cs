// Stand-in for the Unity engine (not Unity's code): sound (printed as lines, never heard), renderers,
// lights, assets and the inspector attributes that the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank clip: only its name and length.</summary>
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        bool playing;
        double startedAt;
        int playedInFrame = -2;

        /// <summary>True until the clip's length has played in real time, always while looping.</summary>
        public bool isPlaying => playing && (loop || Time.realNow - startedAt < clip.length);

        /// <summary>Prints the sound, once for restarts on consecutive frames.</summary>
        public void Play()
        {
            if (Time.frameCount - playedInFrame > 1) Engine.Output("sound: " + clip.name);
            playedInFrame = Time.frameCount;
            playing = true;
            startedAt = Time.realNow;
        }
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        [NonSerialized] public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Light : Behaviour { }

    public class Texture2D : Object { }

    public class ScriptableObject : Object { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.Video
{
    /// <summary>Only here so that the namespace that PauseMenu names exists.</summary>
    public class VideoPlayer : Behaviour { }
}
