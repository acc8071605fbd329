/*
 * Small helpers of the game's own: the MD5 of a file, as lower-case hex, for the zip packer and the file
 * downloader (which compares it with the expected sum).
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CALNORIX
{
    public static class Util
    {
        public static string md5file(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(fs);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
