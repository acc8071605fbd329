/*
 * Static file and hashing helpers: an MD5 hex digest of a string, reading and writing whole text
 * files, and the persistent data directory with a trailing slash.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using WelveZo;

namespace CALNORIX.OldPrjAdapter
{
	public class UtilEx{

        public UtilEx()
        {

        }

        /// <summary>
        /// Hashes the UTF-8 bytes and prints each byte as two lowercase hex digits, padding single
        /// digits, so 0x0A gives "0a" and the result is always 32 characters long.
        /// </summary>
        public static string md5Data(string data)
        {
            System.Text.Encoding enc = UTF8Encoding.UTF8;
            Byte[] signdata = enc.GetBytes(data);
            MD5 md5 = new MD5CryptoServiceProvider();
            Byte[] hash = md5.ComputeHash(signdata);
            StringWriter sw = new StringWriter();
            for (int i = 0; i < hash.Length; i++)
            {
                sw.Write(hash[i].ToString("x").PadLeft(2, '0'));
            }
            return sw.ToString();
        }

        /// <summary>
        /// A missing file yields an empty string, the same result as an empty file.
        /// </summary>
        public static string readText(string filepath)
        {
            if (!File.Exists(filepath))
            {
                return string.Empty;
            }
            return File.ReadAllText(filepath);
        }

        public static string getDataPath()
        {
            return Tools.formatString("{0}/", Application.persistentDataPath);
        }

        /// <summary>
        /// Creates the parent directory when needed, then writes text, replacing any existing
        /// content. Always returns true; I/O failures surface as exceptions instead.
        /// </summary>
        public static bool writeText(string filepath, string text)
        {
            string path = Path.GetDirectoryName(filepath);
            if (!File.Exists(filepath))
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                StreamWriter create = File.CreateText(filepath);
                create.Write(text);
                create.Flush();
                create.Close();
            }
            else
            {
                File.WriteAllText(filepath, text);
            }
            return true;
        }
	}
}
