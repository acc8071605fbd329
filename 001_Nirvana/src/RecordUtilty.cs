/*
 * Speex narrowband compression of recorded sample chunks and the packet layout of a record file.
 * Samples are clamped to -1..1 and stored as 16-bit values scaled by 32767; a chunk is padded with
 * silence to whole 160-sample frames. A serialized packet is an 8-byte header (Length, then
 * DataLength, both 32-bit in machine byte order) followed by the Length bytes of Data.
 */
using System;
using System.IO;
using NSpeex;

namespace Nirvana
{
    public static class RecordUtilty
    {
        private const float MaxValue = short.MaxValue;
        private static SpeexEncoder speexEnc = new SpeexEncoder(BandMode.Narrow);

        public class ViChatPacket
        {
            public byte[] Data;
            public int Length;
            public int DataLength;
        }

        /// <summary>
        /// Compresses the samples; the first writeSize bytes of the result are the compressed data. The
        /// result is as long as the chunk's raw 16-bit samples, which bounds what DeCompress gives back.
        /// </summary>
        public static byte[] SpeexCompress(float[] samples, out int writeSize)
        {
            int frame = speexEnc.FrameSize;
            var pcm = new short[(samples.Length + frame - 1) / frame * frame];
            for (int i = 0; i < samples.Length; i++)
            {
                pcm[i] = (short)Math.Round(Math.Max(-1f, Math.Min(1f, samples[i])) * MaxValue);
            }
            var buffer = new byte[pcm.Length * 2];
            writeSize = speexEnc.Encode(pcm, 0, pcm.Length, buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// Decodes the first length bytes of buffer; buffer is DataLength bytes long, so it holds room
        /// for buffer.Length / 2 samples.
        /// </summary>
        public static float[] DeCompress(SpeexDecoder speexDec, byte[] buffer, int length)
        {
            var pcm = new short[buffer.Length / 2];
            int count = speexDec.Decode(buffer, 0, length, pcm, 0, false);
            var samples = new float[count];
            for (int i = 0; i < count; i++)
            {
                samples[i] = pcm[i] / MaxValue;
            }
            return samples;
        }

        public static byte[] Serializer(ViChatPacket pkg)
        {
            var data = new byte[8 + pkg.Length];
            Buffer.BlockCopy(BitConverter.GetBytes(pkg.Length), 0, data, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(pkg.DataLength), 0, data, 4, 4);
            Buffer.BlockCopy(pkg.Data, 0, data, 8, pkg.Length);
            return data;
        }

        public static ViChatPacket DeSerializer(byte[] data, int offset)
        {
            var pkg = new ViChatPacket();
            if (offset + 8 > data.Length)
            {
                throw new InvalidDataException("record packet header cut short at " + offset);
            }
            pkg.Length = BitConverter.ToInt32(data, offset);
            pkg.DataLength = BitConverter.ToInt32(data, offset + 4);
            if (pkg.Length < 0 || pkg.Length > pkg.DataLength || offset + 8 + pkg.Length > data.Length)
            {
                throw new InvalidDataException("record packet at " + offset + " does not fit its data");
            }
            pkg.Data = new byte[pkg.Length];
            Buffer.BlockCopy(data, offset + 8, pkg.Data, 0, pkg.Length);
            return pkg;
        }
    }
}
