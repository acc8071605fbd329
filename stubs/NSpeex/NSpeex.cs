// Stand-in for the NSpeex codec (SpeexEncoder/SpeexDecoder). No served package does Speex and a real
// codec would outgrow its callers, so this is a plain stand-in: a frame (160 samples narrowband, 320
// wideband, 640 ultra-wideband) is stored as its 16-bit samples, little-endian, uncompressed.
using System;

namespace NSpeex
{
    public enum BandMode { Narrow = 0, Wide = 1, UltraWide = 2 }

    public class SpeexEncoder
    {
        public SpeexEncoder(BandMode mode) { FrameSize = 160 << (int)mode; }
        public int FrameSize { get; }

        /// <summary>Encodes inCount samples (whole frames) into outData; returns the bytes written.</summary>
        public int Encode(short[] inData, int inOffset, int inCount, byte[] outData, int outOffset, int outCount)
        {
            if (inCount % FrameSize != 0) throw new ArgumentException("inCount must be a multiple of the frame size " + FrameSize);
            if (inCount * 2 > outCount) throw new ArgumentException("outData is too small for the encoded frames");
            for (int i = 0; i < inCount; i++)
            {
                outData[outOffset + 2 * i] = (byte)inData[inOffset + i];
                outData[outOffset + 2 * i + 1] = (byte)(inData[inOffset + i] >> 8);
            }
            return inCount * 2;
        }
    }

    public class SpeexDecoder
    {
        public SpeexDecoder(BandMode mode, bool enhanced = true) { FrameSize = 160 << (int)mode; }
        public int FrameSize { get; }

        /// <summary>Decodes the whole frames in inCount bytes (one silent frame when lost); returns the samples written.</summary>
        public int Decode(byte[] inData, int inOffset, int inCount, short[] outData, int outOffset, bool lostFrame)
        {
            if (lostFrame)
            {
                Array.Clear(outData, outOffset, FrameSize);
                return FrameSize;
            }
            int count = inCount / (2 * FrameSize) * FrameSize;
            for (int i = 0; i < count; i++)
                outData[outOffset + i] = (short)(inData[inOffset + 2 * i] | inData[inOffset + 2 * i + 1] << 8);
            return count;
        }
    }
}
