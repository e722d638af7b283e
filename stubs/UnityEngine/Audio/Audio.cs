// Stand-in of the engine's sound: AudioClip holds no samples (none is made here), AudioSource plays a clip on the frame
// clock (there is no sound device), AudioMixer keeps its exposed values, Microphone has no device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object
    {
        float[] m_Data = new float[0];

        public int samples { get; }
        public int channels { get; } = 1;
        public int frequency { get; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(m_Data, start, data, 0, Math.Min(data.Length, Math.Max(0, m_Data.Length - start)));
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_StartedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>True from Play until Stop, Pause or the end of a clip that does not loop.</summary>
        public bool isPlaying => m_Playing && (loop || clip == null || Time.time - m_StartedAt < clip.length);

        public void Play()
        {
            m_Playing = true;
            m_StartedAt = Time.time;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
        }

        public void Stop() => m_Playing = false;

        public void Pause() => m_Playing = false;

        public void UnPause() => m_Playing = true;
    }

    public static class Microphone
    {
        /// <summary>This machine has no recording device.</summary>
        public static string[] devices => new string[0];

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) => null;

        public static void End(string deviceName)
        {
        }

        public static bool IsRecording(string deviceName) => false;

        public static int GetPosition(string deviceName) => 0;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    /// <summary>
    /// Keeps the values of its exposed parameters; a group asked for by path is made on first use.
    /// </summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        readonly Dictionary<string, AudioMixerGroup> m_Groups = new Dictionary<string, AudioMixerGroup>();

        public AudioMixerGroup outputAudioMixerGroup => Group("Master");

        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);

        public AudioMixerGroup[] FindMatchingGroups(string subPath) => new[] { Group(subPath) };

        AudioMixerGroup Group(string path)
        {
            if (!m_Groups.TryGetValue(path, out AudioMixerGroup g))
            {
                g = new AudioMixerGroup { name = path };
                m_Groups[path] = g;
            }
            return g;
        }
    }
}
