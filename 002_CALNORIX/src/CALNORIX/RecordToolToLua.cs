/*
 * Static Lua wrappers over AudioRecorder for configuring, starting and stopping a recording, and
 * for playing a recorded file and stopping playback.
 */
using UnityEngine;
using Nirvana;

namespace CALNORIX
{
    public class RecordToolToLua
    {
        public static void SetRecord(int samplingRate, int recordSize)
        {
            AudioRecorder.SetRecordData(samplingRate, recordSize);
        }

        public static void StartRecord()
        {
            AudioRecorder.StartRecord();
        }

        public static string StopRecord()
        {
            return AudioRecorder.StopRecord();
        }

        /// <summary>
        /// Returns false without calling AudioRecorder when File.Exists finds no file at path.
        /// </summary>
        public static bool PlayRecord(string path)
        {
            if (!FileToolToLua.IsExitFile(path))
                return false;

            return AudioRecorder.PlayRecord(path);
        }

        public static void StopPlayRecord()
        {
            AudioRecorder.StopPlay();
        }
    }
}
