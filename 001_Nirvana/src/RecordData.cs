 /*
  * Holds the recording parameters, drives the microphone and AudioSource for AudioRecorder, and
  * decodes a packet file back into an AudioClip for playback. StartRecord fails until SamplingRate
  * and RecordSize are nonzero, and PlayRecord refuses to run while the microphone is recording.
  */
 using System.Collections.Generic;
using System.IO;
using NSpeex;
using UnityEngine;

namespace Nirvana
{
    static class RecordData
    {
        private static SpeexDecoder speexDec = new SpeexDecoder(BandMode.Narrow, true);
        internal static int RecordSize = 0;
        internal static int SamplingRate = 0;

        internal static bool StartRecord(AudioSource audio)
        {
            var devices = Microphone.devices;
            if (devices.Length == 0 || SamplingRate == 0 || RecordSize == 0)
            {
                Debug.LogError("请检查设备或者参数是否录音参数是否设置");
                return false;
            }
            audio.Stop();
            audio.loop = false;
            // Muted so the live microphone clip is not heard; PlayRecord unmutes it. The clip is
            // always 8 seconds at 8000 Hz on the default device, without looping.
            audio.mute = true;
            audio.clip = Microphone.Start(null, false, 8, 8000);
            return true;
        }

        internal static bool StopRecord(AudioSource audio)
        {
            if (!Microphone.IsRecording(null)) return false;     // is not recording   
            Microphone.End(null);
            audio.Stop();
            return true;
        }

        internal static bool PlayRecord(AudioSource audio, string path)
        {
            if (Microphone.IsRecording(null))
            {
                return false;
            }

            using (FileStream stream = File.OpenRead(path))
            {
                var data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                int pos = 0;
                List<RecordUtilty.ViChatPacket> list = new List<RecordUtilty.ViChatPacket>();
                while (pos < data.Length)
                {
                    var tmpPkg = RecordUtilty.DeSerializer(data, pos);
                    // Each packet is read as 8 bytes plus its Data length. This must match what
                    // RecordUtilty.Serializer writes, or the positions drift.
                    pos += (8 + tmpPkg.Data.Length);
                    list.Add(tmpPkg);
                }


                int index = 0;
                // A 30-second mono 8000 Hz clip; decoded chunks are written one after another
                // starting at sample 0.
                audio.clip = AudioClip.Create("PlayRecordClip", 30 * 8000, 1, 8000, false);
                for (int i = 0; i < list.Count; i++)
                {
                    var pkg = list[i];
                    var tmpCompress = new byte[pkg.DataLength];
                    // Bytes past Length stay zero, giving the decoder a DataLength-sized buffer
                    // like the one the encoder produced.
                    System.Buffer.BlockCopy(pkg.Data, 0, tmpCompress, 0, pkg.Length);

                    var tmpBuff = RecordUtilty.DeCompress(speexDec, tmpCompress, pkg.Length);
                    audio.clip.SetData(tmpBuff, index);
                    index += tmpBuff.Length;
                }

            }
            audio.mute = false;
            audio.loop = false;
            audio.Play();
            return true;
        }
    }
}
