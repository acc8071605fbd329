/*
 * Static helpers exposed to Lua scripts, plus one lazily created instance that holds a
 * string-to-string cache. Most methods forward to Unity, the runtime or the game's singletons,
 * such as GameManager restart and stop, sprite graying and battery level. Others supply integer
 * bitwise operators, UTF-8 byte counting and truncation, Base64 conversion and file-size lookups.
 * The only state kept between calls is the cache, the singleton instance and the stored JSON
 * callback, so the remaining helpers can be called in any order.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using Nirvana;
using WelveZo;

using LuaInterface;

namespace CALNORIX.OldPrjAdapter
{
    public class AdapterToLua
    {
		private static AdapterToLua s_Instance = null;
        public static AdapterToLua getInstance()
		{
			if (s_Instance == null)
			{
				s_Instance = new AdapterToLua();
			}

            utf8FontCount(string.Empty);
            return s_Instance;
		}

        public AdapterToLua()
        {
        }

        private Dictionary<string, string> m_DataCacheDic = new Dictionary<string, string>();

        /// <summary>
        /// Returns string.Empty for an unknown key, so a missing entry and an entry stored as an
        /// empty string look the same to the caller.
        /// </summary>
        public string getDataCache(string key)
        {
            string dataStr = string.Empty;
            if (m_DataCacheDic.TryGetValue(key, out dataStr))
            {
                return dataStr;
            }
            return string.Empty;
        }

        /// <summary>
        /// Inserts or overwrites, so a repeated key replaces the earlier value instead of throwing
        /// as Dictionary.Add alone would.
        /// </summary>
        public void setDataCache(string key, string data)
        {
            if (m_DataCacheDic.ContainsKey(key))
            {
                m_DataCacheDic[key] = data;
            }
            else
            {
                m_DataCacheDic.Add(key, data);
            }
        }

		private static LuaFunction s_JsonCallBack = null;

		public static void setJsonCallback(LuaFunction callback)
        {
			s_JsonCallBack = callback;
        }

        public static string jsonCall(string fun, string arg, string key)
        {
            if("call_get_package_info" == fun)
            {
            }
            if ("call_start_media_record" == fun)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Counts UTF-16 code units, not UTF-8 bytes or code points: "aé" gives 2, and a character
        /// stored as a surrogate pair counts as 2.
        /// </summary>
        public static int utf8CharCount(string utf8)
        {
            return utf8.Length;
        }

        /// <summary>
        /// 计算utf8字符串占用字节数
        /// </summary>
        /// <param name="utf8"></param>
        /// <returns></returns>
        public static int utf8FontCount(string utf8)
        {
            // For example, "aé" gives 3, because é takes two bytes.
            return Encoding.UTF8.GetBytes(utf8).Length;
        }

        // and
        public static int _and(int a, int b)
        {
            return a & b;
        }

        // or
        public static int _or(int a, int b)
        {
            return a | b;
        }

        // not
        public static int _not(int a)
        {
            return ~a;
        }

        // xor
        public static int _xor(int a, int b)
        {
            return a ^ b;
        }

        // right shift
        public static int _rshift(int a, int n)
        {
            // C# shifts a signed int arithmetically and copies the sign bit in, so -8 >> 1 is -4.
            // Only the low five bits of n are used, so n = 33 shifts by 1.
            return a >> n;
        }

        // left shift
        public static int _lshift(int a, int n)
        {
            // The shift count is also masked to five bits, and bits pushed past bit 31 are lost,
            // so 1 << 31 is int.MinValue.
            return a << n;
        }

        public static PlatformAdapter.Platform getTargetPlatform() {
            return PlatformAdapter.getTargetPlatform ();
        }

		public static void makeGray(int comHandle, bool makegray)
		{
			if (makegray)
			{
				UIBasicSpriteToLua.MakeNormalToGary(comHandle);
			}
			else
			{
                UIBasicSpriteToLua.MakeGaryToNormal(comHandle);
			}
		}

        /// <summary>
        /// Cuts the UTF-8 encoding at max_count bytes without splitting a character. Continuation
        /// bytes match 10xxxxxx (b &amp; 0xC0 == 0x80), so the loop steps back until
        /// strByte[max_count] starts a character, and that index is in range because it is below
        /// Length here. Example: "aé" is 61 C3 A9; with max_count 2, byte 2 (A9) is a continuation,
        /// so max_count drops to 1 at the lead byte C3 and "a" is returned.
        /// </summary>
        public static string utf8TruncateByByteCount(string str, int max_count)
        {
            byte[] strByte = System.Text.Encoding.UTF8.GetBytes(str);
            if (strByte.Length <= max_count)
            {
                return str;
            }
            while (max_count > 0 && (strByte[max_count] & 0xC0) == 0x80)
            {
                max_count--;
            }
            return System.Text.Encoding.UTF8.GetString(strByte, 0, max_count);
        }

        public static string GetStringByData(byte[] data)
        {
            return System.Text.Encoding.UTF8.GetString(data);
        }

        public static void restart()
        {
			MonoSingleton<GameManager>.Singleton().Restart();
        }

        public static void endGame()
        {
			MonoSingleton<GameManager>.Singleton().StopGame();
        }

		public static string GetCachePath()
		{
			return Application.persistentDataPath;
		}

		/// <summary>
		/// Returns the file's size in bytes cast to int, or 0 when the file does not exist.
		/// </summary>
		public static int GetFileKey(string path)
		{
			if (!File.Exists(path))
			{
				return 0;
			}

			using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				return (int)file.Length;
			}
		}

		public static int GetBatteryLevel()
		{
			return DeviceTool.GetBatteryLevel();
		}

		public static void InitBugly()
		{
			BuglyAgent.ConfigDebugMode(false);
			BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
			BuglyAgent.EnableExceptionHandler();
		}

		/// <summary>
		/// Encoding and decoding both use Encoding.Default, so B64ToString reverses ChangeToBase64
		/// when both run on the same runtime; FromBase64String throws FormatException on malformed
		/// input.
		/// </summary>
		public static string ChangeToBase64(string str)
		{
			byte[] byteStr = Encoding.Default.GetBytes(str);
			return Convert.ToBase64String(byteStr);
		}

		public static string B64ToString(string b64_str)
		{
			byte[] byteCode = Convert.FromBase64String(b64_str);
			return Encoding.Default.GetString(byteCode);
		}
		//获取机器码
		public static string UniqueIdentifier()
		{
			// Falls back to an empty string so the caller never receives null.
			return SystemInfo.deviceUniqueIdentifier ?? string.Empty;
		}
		//获取设备ID
		public static string GetDeviceId()
		{
			return " 0";
		}
		//获取设备机型
		public static string GetDeviceModel()
		{
			return SystemInfo.deviceModel;
		}

		/// <summary>
		/// Visits every interface that supports IPv4 and overwrites addr on each match, so the
		/// result is the last IPv4 unicast address enumerated, or an empty string when there is
		/// none.
		/// </summary>
		public static string GetLocalIPAddress()
		{
			string addr = string.Empty;
			//获取本机可用的网络连接
			NetworkInterface[] cards = NetworkInterface.GetAllNetworkInterfaces();    
			foreach (NetworkInterface card in cards)
			{
				//获取支持 IP 版本 4 的配置信息。
				if (card.Supports(NetworkInterfaceComponent.IPv4))
				{
					UnicastIPAddressInformationCollection unis = card.GetIPProperties().UnicastAddresses;    
					if (unis.Count>0)
					{
						foreach (UnicastIPAddressInformation uni in unis)
						{
							if (uni.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
							{
								addr = uni.Address.ToString();
							}
						}
					} 
				}
			}
			return addr;
		}

    }
    
}
