/*
 * Reads files that ship under StreamingAssets by their path relative to it. Files are read directly
 * from the folder, so they start at byte offset 0.
 */
using System.IO;
using UnityEngine;

namespace Nirvana
{
    public static class StreamingAssets
    {
        public static int FileByteOffset
        {
            get { return 0; }
        }

        public static string GetPhysicPath(string path)
        {
            return Path.Combine(Application.streamingAssetsPath, path).Replace('\\', '/');
        }

        public static bool Existed(string path)
        {
            return File.Exists(GetPhysicPath(path));
        }

        public static string ReadAllText(string path)
        {
            return File.ReadAllText(GetPhysicPath(path));
        }

        public static byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(GetPhysicPath(path));
        }

        /// <summary>
        /// The path, relative to StreamingAssets, of the first file (by ordinal name) whose path starts
        /// with the given prefix, or null when none does.
        /// </summary>
        public static string FindFileStartWith(string prefix)
        {
            string dir = Path.GetDirectoryName(prefix) ?? string.Empty;
            string full = GetPhysicPath(dir);
            if (!Directory.Exists(full))
            {
                return null;
            }
            string[] files = Directory.GetFiles(full, Path.GetFileName(prefix) + "*");
            System.Array.Sort(files, System.StringComparer.Ordinal);
            return files.Length == 0 ? null : Path.Combine(dir, Path.GetFileName(files[0])).Replace('\\', '/');
        }
    }
}
