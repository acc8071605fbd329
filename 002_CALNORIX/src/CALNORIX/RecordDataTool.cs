/*
 * Records up to RECORD_TIME seconds of mono microphone audio at 8000 Hz into an AudioSource clip,
 * converts clip samples to 16-bit integer bytes and back, and plays them. Save writes that byte
 * stream BZIP2-compressed behind a 4-byte length prefix, and ReadFile reads the same layout and
 * decompresses it. The same bytes can also follow a 44-byte space reserved by CreateEmpty, which
 * WriteHeader later fills with a WAVE header once the data is written. All state is static, so
 * every caller shares one reader and the default microphone.
 */
using UnityEngine;
using System;
using System.IO;

namespace CALNORIX
{
    public class RecordDataTool
    {
        private static int Frequency=8000;
        private static int HEADER_SIZE=44;
        public static int RECORD_TIME=20;
        private static WavReader m_reader=new WavReader();

        public static bool StartReadWav(string filepath,out byte[] data)
        {
            return m_reader.StartReadFile(filepath,out data);
        }

       //开始录音
       public static void StartRecord(AudioSource audio)
       {
            string[] devices = Microphone.devices;
            if (devices.Length == 0)
            {
                Debug.LogError("没有设备");
                return;
            }
         
            Debug.LogError("开始录音");
            audio.Stop();
            audio.loop = false;
            audio.mute = true;
            // Passing null selects the default device; the clip holds RECORD_TIME times Frequency
            // samples, 160000 with the current values, however long the speaker actually talks.
            audio.clip = Microphone.Start(null, false, RECORD_TIME, Frequency);//开始录音
       }

        //停止录音
        public static void StopRecord(AudioSource audio)
        {
            if( !Microphone.IsRecording(null) )
            {
                return;
            }
            Microphone.End(null);
            audio.Stop();
            PrintRecord(audio);
        }

        //打印录音数据
        public static void PrintRecord(AudioSource audio)
        {
            // Skipped while recording is in progress, since the clip is still being filled.
            if (Microphone.IsRecording(null))
            {
                return ;
            }

            var data = GetClipData(audio);
            Debug.LogError("录音文件长度:"+ data.Length+"   录音时间："+audio.time);
        }

        //播放录音
        public static void PlayRecord(AudioSource audio, byte[] data)
        {
            if (Microphone.IsRecording(null))
            {
                return;
            }
            SetClipData(audio, data);
            audio.mute = false;
            audio.loop = false;
            audio.Play();
        }

        //设置配置
        public static void SetClipData(AudioSource audio, byte[] data)
        {
            if(data.Length==0)
            {
                Debug.LogError("没有数据");
                return;
            }
            // Each two bytes form one sample, so an odd trailing byte is ignored; BitConverter
            // uses the machine's byte order, matching GetClipData.
            float[] samples = new float[data.Length / 2];
            float MAX_LIMIT = short.MaxValue;//最大值
            for (var i = 0; i < samples.Length; i++)
            {
                var d = new byte[2];
                d[0] = data[i * 2];
                d[1] = data[i * 2+1];
                short v = BitConverter.ToInt16(d, 0);
                // Scales back into roughly -1 to 1; for example, 16383 becomes about 0.49998.
                samples[i] = (float)v / MAX_LIMIT;
            }
            // The rebuilt clip is always mono at Frequency, whatever the layout of the recorded
            // clip.
            audio.clip = AudioClip.Create("PlayRecordClip", samples.Length, 1, Frequency, false);
            audio.clip.SetData(samples, 0);
           
        }

        //获取录音数据
        public static byte[] GetClipData(AudioSource audio)
        {
            if (audio.clip == null)
            {
                Debug.Log("GetClipData audio.clip is null");
                return null;
            }

            // Reads the whole clip buffer, so a clip from StartRecord always yields samples*2
            // bytes, 320000 for 20 seconds at 8000 Hz, even when less was spoken.
            var samples = new float[audio.clip.samples];
            audio.clip.GetData(samples, 0);

            var intData = new byte[samples.Length * 2];
            var MAX_LIMIT = short.MaxValue;//最大值

            for (var i = 0; i < samples.Length; i++)
            {


                // Scales a float in -1 to 1 by 32767 and truncates toward zero; 0.5 gives 16383.
                short value = (short)(samples[i]*MAX_LIMIT);
                byte[] byteArr = BitConverter.GetBytes(value);

                intData[i * 2] = byteArr[0];
                intData[i * 2 + 1] = byteArr[1];
            }


            // Only an empty clip reaches this, giving null rather than an empty array.
            if (intData == null || intData.Length <= 0)
            {
                    Debug.Log("GetClipData intData is null");
                   return null;
            }

            return intData;
        }

        public static float GetAverageVolume(AudioSource audio)
        {
            float[] data = new float[256];
            float alevel = .0f;
            audio.GetOutputData(data, 0);
            // Sums the absolute values of the first 255 of the 256 output samples from channel 0,
            // then averages over those 255.
            for (int i = 0; i < data.Length -1; i++)
            {
                alevel += Mathf.Abs(data[i]);
            }
            return alevel / 255;
        }

        public static bool SaveMusic(string filepath,AudioSource audio)
        {
            return Save(filepath, audio);
        }

        //保存
        private static bool Save(string filepath, AudioSource audio)
        {
            Debug.LogError(filepath);
            string dir=Path.GetDirectoryName(filepath);
            // Creates the folder so the file can be opened; this does nothing if the folder
            // already exists.
            Directory.CreateDirectory(dir);
            byte[] data= GetClipData(audio);
            if( data==null)
            {
                Debug.LogError("没有数据！！");
                return false;
            }
            Debug.LogError("压缩前长度：" + data.Length);
            byte[] compressed= ZipTool.BZIP2Compress(data, 5);
            int compressedLength = compressed.Length;
            // The compressed length is stored as a 4-byte int before the payload so ReadFile knows
            // how many bytes to read.
            byte[] lengthBytes = BitConverter.GetBytes(compressedLength);
            Debug.LogError("压缩字节流长度：" + compressedLength);
            using (var stream = new FileStream(filepath, FileMode.OpenOrCreate))
            {
                stream.Write(lengthBytes, 0, 4);
                stream.Write(compressed, 0, compressedLength);
            }
            return true;
        }

        public static byte[] ReadFile(string filepath)
        {
            Debug.LogError("读取文件路径：" + filepath);
            byte[] data;

            if (!File.Exists(filepath))
            {
                Debug.LogError("文件不存在！");
                return null;
            }

            using (var stream = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                using (var sr = new BufferedStream(stream))
                {
                    byte[] lengthBytes = new byte[4];
                    // Expects the layout Save writes: a 4-byte length, then that many compressed
                    // bytes.
                    sr.Read(lengthBytes, 0, 4);
                    int compressedLength =  BitConverter.ToInt32(lengthBytes, 0);
                    byte[] compressed = new byte[compressedLength];
                    Debug.LogError("读取压缩数据长度：" + compressedLength);
                    sr.Read(compressed, 0, compressedLength);
                   
                    //解压
                    data = ZipTool.BZIP2DeCompress(compressed);
                    Debug.LogError("解压后数据长度：" + data.Length);

                }
              }
              return data;
        }

        //创建空文件
        static FileStream CreateEmpty(string filepath)
        {
            var fileStream = new FileStream(filepath, FileMode.Create);
            // new byte() is zero, so the reserved header area is filled with zeros.
            var emptyByte = new byte();

            for (int i = 0; i < HEADER_SIZE; i++)
            {
                fileStream.WriteByte(emptyByte); //为标准文件头腾出空间 
            }

            return fileStream;
        }

        private static void ConvertAndWrite(FileStream fileStream, AudioSource audio)
        {
            byte[] dst = GetClipData(audio);
            // Appends the 16-bit sample bytes whose size WriteHeader later records.
            fileStream.Write(dst, 0, dst.Length);
        }

        //填写WAVE头文件的准确信息,应将该方法放在最后
        private static void WriteHeader(FileStream fileStream, AudioClip clip)
        {
            var hz = clip.frequency;
            var channels = clip.channels;
            var samples = clip.samples;

            // Rewinds to overwrite the 44 reserved bytes; the file must already contain the data
            // for the length field to be right.
            fileStream.Seek(0, SeekOrigin.Begin);

            //RIFF标记
            Byte[] riff = System.Text.Encoding.UTF8.GetBytes("RIFF");
            fileStream.Write(riff, 0, 4);

            //文件长度
            Byte[] chunkSize = BitConverter.GetBytes(fileStream.Length - 8);
            // Length minus 8 is a long, so only the first 4 of its 8 bytes are written.
            fileStream.Write(chunkSize, 0, 4);

            //WAVE标记
            Byte[] wave = System.Text.Encoding.UTF8.GetBytes("WAVE");
            fileStream.Write(wave, 0, 4);

            //fmt标记
            Byte[] fmt = System.Text.Encoding.UTF8.GetBytes("fmt ");
            fileStream.Write(fmt, 0, 4);

            //块大小
            Byte[] subChunk1 = BitConverter.GetBytes(16);
            fileStream.Write(subChunk1, 0, 4);

            //音频格式
            UInt16 audioFormat = 2;
            UInt16 one = 1;
            Byte[] audioFormatBytes = BitConverter.GetBytes(one);
            // Writes format code 1, plain PCM.
            fileStream.Write(audioFormatBytes, 0, 2);

            //声道
            Byte[] numChannels = BitConverter.GetBytes(channels);
            // channels is an int; only its first 2 bytes are written.
            fileStream.Write(numChannels, 0, 2);

            //采样频率
            Byte[] sampleRate = BitConverter.GetBytes(hz);
            fileStream.Write(sampleRate, 0, 4);

            //字节速率
            Byte[] byteRate = BitConverter.GetBytes(hz * channels * 2);
            // Two bytes per sample per channel; mono at 8000 Hz gives 16000 bytes per second and a
            // block align of 2.
            fileStream.Write(byteRate, 0, 4);

            //块对齐
            UInt16 blockAlign = (ushort)(channels * 2);
            fileStream.Write(BitConverter.GetBytes(blockAlign), 0, 2);

            //采样位数bitsPerSample
            UInt16 bps = 16;
            Byte[] bitsPerSample = BitConverter.GetBytes(bps);
            fileStream.Write(bitsPerSample, 0, 2);

            //data标记
            Byte[] data = System.Text.Encoding.UTF8.GetBytes("data");
            fileStream.Write(data, 0, 4);

            //数据总长度
            Byte[] subChunk2 = BitConverter.GetBytes(samples * channels *2  );
            fileStream.Write(subChunk2, 0, 4);//不能用最简单的fileStream.Length
        }
    }
}
