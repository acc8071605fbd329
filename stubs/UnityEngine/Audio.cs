// Stand-in for the Unity engine's audio: AudioClip (real sample storage), AudioSource (plays a clip for
// its length in game time, after a delay with PlayDelayed; GetOutputData gives the samples at the play
// position; its 3D settings are kept), Microphone (one device that records at the rate asked from
// Microphone.source, silence when none is set, advancing with game time), a .wav file in an asset bundle
// loading as an AudioClip (PCM 8/16/24/32-bit or 32-bit float), and the animation QueueMode enum.
// No sound reaches a speaker.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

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

#pragma warning disable CA2255 // a library initialiser on purpose: the loader must be there before any bundle loads
        [ModuleInitializer]
        internal static void RegisterLoader() { AssetBundle.Loaders[".wav"] = (file, type) => FromWav(File.ReadAllBytes(file)); }
#pragma warning restore CA2255

        /// <summary>A RIFF/WAVE file's samples (format 1 PCM of 8, 16, 24 or 32 bits, or 3 float of 32); null when it is none.</summary>
        internal static AudioClip FromWav(byte[] wav)
        {
            if (wav.Length < 12 || Encoding.ASCII.GetString(wav, 0, 4) != "RIFF" || Encoding.ASCII.GetString(wav, 8, 4) != "WAVE") return null;
            int format = 0, channels = 0, rate = 0, bits = 0;
            for (int pos = 12; pos + 8 <= wav.Length;)
            {
                string id = Encoding.ASCII.GetString(wav, pos, 4);
                int size = Math.Min(BitConverter.ToInt32(wav, pos + 4), wav.Length - pos - 8);
                pos += 8;
                if (id == "fmt " && size >= 16)
                {
                    format = BitConverter.ToUInt16(wav, pos); channels = BitConverter.ToUInt16(wav, pos + 2);
                    rate = BitConverter.ToInt32(wav, pos + 4); bits = BitConverter.ToUInt16(wav, pos + 14);
                }
                else if (id == "data")
                {
                    int width = bits / 8;
                    if (!(format == 1 && width >= 1 && width <= 4 || format == 3 && bits == 32) || channels == 0 || rate <= 0 || size < width * channels) return null;
                    var data = new float[size / width / channels * channels];
                    for (int i = 0; i < data.Length; i++)
                    {
                        int at = pos + i * width, v = 0;
                        for (int b = 0; b < width; b++) v |= wav[at + b] << (8 * b + 32 - 8 * width); // left-aligned, signed
                        data[i] = format == 3 ? BitConverter.ToSingle(wav, at) : width == 1 ? (wav[at] - 128) / 128f : v / 2147483648f;
                    }
                    var clip = Create("wav", data.Length / channels, channels, rate, false);
                    clip.SetData(data, 0);
                    return clip;
                }
                pos += size + (size & 1);
            }
            return null;
        }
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

        // 3D placement: how far the source is a 3D sound (0 = 2D), and the distances of its roll-off.
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1;
        public float maxDistance { get; set; } = 500;

        public void Play() => PlayDelayed(0);
        /// <summary>Plays after the delay in seconds; isPlaying is true from now on, the clip starts after it.</summary>
        public void PlayDelayed(float delay) { if (m_Clip) { m_Playing = true; m_StartTime = Time.time + Math.Max(0, delay); } }
        public void Stop() { m_Playing = false; }
        public bool isPlaying => m_Playing && m_Clip && (loop || Time.time - m_StartTime < m_Clip.length);
        public float time => isPlaying ? Math.Max(0, Time.time - m_StartTime) % m_Clip.length : 0;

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

    /// <summary>The engine's animation queue mode (Animation.PlayQueued); only its values are used.</summary>
    public enum QueueMode { CompleteOthers = 0, PlayNow = 4 }
}
