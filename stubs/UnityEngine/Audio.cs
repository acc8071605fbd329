// Stand-in for the Unity engine's audio: AudioClip (real sample storage), AudioSource (plays a clip for
// its length in game time; GetOutputData gives the samples at the play position) and Microphone (one
// device that records at the rate asked from Microphone.source, silence when none is set, advancing
// with game time). No sound reaches a speaker.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] m_Data;
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0 : (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0)
                throw new ArgumentException("Length of created clip must be larger than 0");
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, m_Data = new float[lengthSamples * channels] };
        }

        // Reads/writes data.Length values from offsetSamples on, wrapping to the start past the end.
        public bool GetData(float[] data, int offsetSamples)
        {
            if (Microphone.s_Clip == this) Microphone.Fill();
            return Copy(data, offsetSamples, false);
        }
        public bool SetData(float[] data, int offsetSamples) => Copy(data, offsetSamples, true);

        bool Copy(float[] data, int offsetSamples, bool write)
        {
            if (m_Destroyed || data == null || offsetSamples < 0 || offsetSamples >= samples) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++)
            {
                int k = (start + i) % m_Data.Length;
                if (write) m_Data[k] = data[i]; else data[i] = m_Data[k];
            }
            return true;
        }

        internal float Sample(int index, int channel) => m_Data[index * channels + channel];
        internal void Put(int index, float v) { for (int c = 0; c < channels; c++) m_Data[index * channels + c] = v; }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        bool m_Playing;
        float m_StartTime;

        public AudioClip clip { get => m_Clip; set { m_Clip = value; m_Playing = false; } }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1;

        public void Play() { if (m_Clip) { m_Playing = true; m_StartTime = Time.time; } }
        public void Stop() { m_Playing = false; }
        public bool isPlaying => m_Playing && m_Clip && (loop || Time.time - m_StartTime < m_Clip.length);
        public float time => isPlaying ? (Time.time - m_StartTime) % m_Clip.length : 0;

        // The last samples.Length samples of one channel up to the play position; zeros when silent.
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!isPlaying || mute || !isActiveAndEnabled || channel < 0 || channel >= m_Clip.channels) return;
            long pos = (long)((double)(Time.time - m_StartTime) * m_Clip.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                long k = pos - samples.Length + i;
                if (k < 0 || (!loop && k >= m_Clip.samples)) continue;
                samples[i] = m_Clip.Sample((int)(k % m_Clip.samples), channel) * volume;
            }
        }
    }

    public static class Microphone
    {
        /// <summary>The signal the device hears: value at t seconds after Start. Null: silence.</summary>
        public static Func<double, float> source;
        const string Device = "Microphone";
        internal static AudioClip s_Clip;
        static bool s_Loop;
        static float s_StartTime;
        static long s_Filled;

        public static string[] devices => new[] { Device };

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (deviceName != null && deviceName != Device) return null;
            s_Clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            s_Loop = loop; s_StartTime = Time.time; s_Filled = 0;
            return s_Clip;
        }

        public static void End(string deviceName) { Fill(); s_Clip = null; }
        public static bool IsRecording(string deviceName) { Fill(); return s_Clip != null; }
        public static int GetPosition(string deviceName) { Fill(); return s_Clip != null ? (int)(s_Filled % s_Clip.samples) : 0; }

        // Brings the clip up to the current game time; a clip without loop ends the recording when full.
        internal static void Fill()
        {
            if (s_Clip == null) return;
            long now = (long)((double)(Time.time - s_StartTime) * s_Clip.frequency);
            if (!s_Loop) now = Math.Min(now, s_Clip.samples);
            for (; s_Filled < now; s_Filled++)
                s_Clip.Put((int)(s_Filled % s_Clip.samples), source?.Invoke((double)s_Filled / s_Clip.frequency) ?? 0f);
            if (!s_Loop && s_Filled >= s_Clip.samples) s_Clip = null;
        }

        internal static void Reset() { s_Clip = null; source = null; }
    }
}
