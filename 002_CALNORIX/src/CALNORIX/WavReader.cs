/*
 * Reads a RIFF WAVE file holding uncompressed PCM and hands back the bytes of its data chunk as they
 * are stored. Chunks other than "fmt " and "data" are skipped (a chunk of odd size is followed by one
 * pad byte). Fails, with data null, for a missing file, a file that is not RIFF WAVE, a format other
 * than PCM, or a data chunk that comes before "fmt " or runs past the end of the file.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace CALNORIX
{
    public class WavReader
    {
        private const int FormatPCM = 1;

        public bool StartReadFile(string path, out byte[] data)
        {
            data = null;
            if (!File.Exists(path))
            {
                Debug.LogError("WavReader: file not found " + path);
                return false;
            }
            byte[] file = File.ReadAllBytes(path);
            if (file.Length < 12 || Tag(file, 0) != "RIFF" || Tag(file, 8) != "WAVE")
            {
                Debug.LogError("WavReader: not a RIFF WAVE file " + path);
                return false;
            }

            bool pcm = false;
            int pos = 12;
            while (pos + 8 <= file.Length)
            {
                string id = Tag(file, pos);
                int size = BitConverter.ToInt32(file, pos + 4);
                pos += 8;
                if (size < 0 || size > file.Length - pos)
                {
                    break;
                }
                if (id == "fmt ")
                {
                    pcm = size >= 16 && BitConverter.ToUInt16(file, pos) == FormatPCM;
                    if (!pcm)
                    {
                        Debug.LogError("WavReader: not PCM " + path);
                        return false;
                    }
                }
                else if (id == "data" && pcm)
                {
                    data = new byte[size];
                    Buffer.BlockCopy(file, pos, data, 0, size);
                    return true;
                }
                pos += size + (size & 1);
            }
            Debug.LogError("WavReader: no PCM data chunk in " + path);
            return false;
        }

        private static string Tag(byte[] file, int pos)
        {
            return Encoding.ASCII.GetString(file, pos, 4);
        }
    }
}
