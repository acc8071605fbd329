 /*
  * Records microphone audio in fixed-size chunks, Speex-compresses each chunk and appends it as a
  * serialized packet to one file under persistentDataPath, and plays such files back through
  * RecordData. A hidden, persistent GameObject created at load holds the shared AudioSource. While
  * recording, that AudioSource's clip is the live microphone clip. Update drains whole chunks only
  * while _isRecording is set, so SetRecordData must be called before StartRecord. StopRecord
  * closes the file and returns its path. All state is static, so only one recording runs at a
  * time.
  */
 using System;
using System.IO;
using UnityEngine;

namespace Nirvana
{
    [DisallowMultipleComponent]
    public class AudioRecorder : MonoBehaviour
    {
        static AudioSource m_audio;

        static FileStream stream;
        private static bool _isRecording;
        private static int _sampleIndex;

        private static string inputPath = string.Empty;

        [RuntimeInitializeOnLoadMethod]
        static void Start()
        {
            if (m_audio == null)
            {
                var recorder = new GameObject("AudioRecoder", typeof(AudioRecorder));
                DontDestroyOnLoad(recorder);
                recorder.hideFlags = HideFlags.HideInHierarchy;
                m_audio = recorder.AddComponent<AudioSource>();
            }

            inputPath = Path.Combine(Application.persistentDataPath, Path.Combine("record", "record.amr"));
        }

        void Update()
        {
            if (!_isRecording) return;
            var micPosition = Microphone.GetPosition(null); // mic current position (equivalent to sample)
            // Only whole chunks strictly behind the microphone position are read. For example,
            // with RecordSize 320 and position 700, samples 0–319 and 320–639 are read, then the
            // loop waits because 960 is not below 700. Samples left over when StopRecord runs are
            // never written.
            while (_sampleIndex + RecordData.RecordSize < micPosition)
                _OnResample();
        }

        private static void _OnResample()
        {
            // get sampleBuffer
            var sampleBuffer = new float[RecordData.RecordSize]; // encode for SampleSize
            m_audio.clip.GetData(sampleBuffer, _sampleIndex); // SampleSize
            _sampleIndex += RecordData.RecordSize;

            // resample
            var sampleConBuffer = new float[RecordData.RecordSize];
            Resample(sampleBuffer, sampleConBuffer);

            TransmitBuffer(sampleConBuffer);
        }

        private static void Resample(float[] src, float[] dst)
        {
            // The only caller passes two RecordSize buffers, so this copy branch is the one taken.
            // Otherwise dst[i] takes src[floor(i*src.Length/dst.Length)]; for example, going from
            // 4 to 2 samples picks indexes 0 and 2.
            if (src.Length == dst.Length)
            {
                Array.Copy(src, 0, dst, 0, src.Length);
                return;
            }
            var rate = 1.0f / dst.Length;
            for (var i = 0; i < dst.Length; i++)
            {
                var pos = rate * i * src.Length;
                dst[i] = src[(int)pos];
            }
        }

        private static void TransmitBuffer(float[] sampleBuffer)
        {
            int writeSize = 0;
            // Length records the written byte count and DataLength the full buffer size.
            // RecordData.PlayRecord rebuilds a DataLength buffer from the first Length bytes
            // before decompressing.
            byte[] buffer = RecordUtilty.SpeexCompress(sampleBuffer, out writeSize);
            RecordUtilty.ViChatPacket pkg = new RecordUtilty.ViChatPacket();
            byte[] data = new byte[writeSize];

            Buffer.BlockCopy(buffer, 0, data, 0, writeSize);

            pkg.Data = data;
            pkg.Length = writeSize;
            pkg.DataLength = buffer.Length;

            byte[] info = RecordUtilty.Serializer(pkg);
            // Each packet is appended at the end, so the file holds packets back to back in
            // capture order.
            stream.Seek(stream.Length, SeekOrigin.Begin);
            stream.Write(info, 0, info.Length);
        }


        /// <summary>
        /// 设置录制参数
        /// </summary>
        /// <param name="samplingRate">采样频率</param>
        /// <param name="recordSize">录音片段</param>
        public static void SetRecordData(int samplingRate, int recordSize)
        {
            RecordData.SamplingRate = samplingRate;
            RecordData.RecordSize = recordSize;
        }

        /// <summary>
        /// 开始录音
        /// </summary>
        public static bool StartRecord()
        {
            if (_isRecording)
            {
                return false;
            }

            var started = RecordData.StartRecord(m_audio);
            if (!started)
            {
                return false;
            }

            _isRecording = true;

            if (!Directory.Exists(Path.GetDirectoryName(inputPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(inputPath));
            }

            // FileMode.Create truncates any earlier recording, because the path is always the
            // same.
            stream = new FileStream(inputPath, FileMode.Create);
            return started;
        }

        /// <summary>
        /// 停止录音
        /// </summary>
        /// <returns></returns>
        public static string StopRecord()
        {
            //重置采样索引
            _sampleIndex = 0;
            RecordData.StopRecord(m_audio);
            _isRecording = false;

            if (stream != null)
            {
                stream.Dispose();
                stream.Close();
            }

            return inputPath;
        }

        /// <summary>
        /// 播放录音
        /// </summary>
        public static bool PlayRecord(string path)
        {
            return RecordData.PlayRecord(m_audio, path);
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public static void StopPlay()
        {
            if (m_audio.isPlaying)
            {
                m_audio.Stop();
            }
        }


    }
}
