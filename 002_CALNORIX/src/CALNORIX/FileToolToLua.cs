/*
 * Thin static file helpers for Lua. All except IsExitFile forward to FileTool. WriteFile takes
 * path first but passes data first, matching FileTool's order.
 */
using UnityEngine;
using System.IO;

namespace CALNORIX
{
    public class FileToolToLua
    {
        public static void WriteFile(string path, byte[] data)
        {
            FileTool.WriteFile(data, path);
        }

        public static byte[] ReadFile(string path)
        {
            return FileTool.ReadFile(path);
        }

        /// <summary>
        /// File.Exists returns false for a directory or for a null, empty or invalid path instead
        /// of throwing.
        /// </summary>
        public static bool IsExitFile(string path)
        {
            return File.Exists(path);
        }

        public static void MoveFile(string srcPath, string dirPath)
        {
            FileTool.MoveFile(srcPath,dirPath);
        }

        public static void RemoveFile(string path)
        {
            FileTool.RemoveFile(path);
        }

        public static void DeleteFloder(string path)
        {
            FileTool.DeleteFloder(path);
        }
    }
}
