/*
 * Exposes ZipTool's BZip2 and GZip byte compression, and its zip archive creation and extraction,
 * to Lua.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Crystal;
using LuaInterface;

namespace CALNORIX
{
	public class ZipToolToLua
	{
		public ZipToolToLua (){

		}
		/// <summary>
		/// compressLevel defaults to 5 and is passed on unchanged.
		/// </summary>
		public static byte[] Bzip2Compress(byte[] data ,int compressLevel = 5)
		{
			return ZipTool.BZIP2Compress (data, compressLevel);
		}
		public static byte[] BZip2Decompress(byte[] compressData)
		{
			return ZipTool.BZIP2DeCompress (compressData);
		}

		public static byte[] GZipCompress(byte[] data)
		{
			return ZipTool.GZIPCompress (data);
		}
		public static byte[] GzipDecompress(byte[] compressData)
		{
			return ZipTool.GZIPDecompress (compressData);
		}

		/// <summary>
		/// By default sourceDirectory is recursed and fileFilter is empty, and both go to
		/// ZipTool.CreateZip as given.
		/// </summary>
		public static void CreateZipFile(string zipFileName, string sourceDirectory,
			bool recurse=true, string fileFilter=""){
			ZipTool.CreateZip (zipFileName, sourceDirectory, recurse, fileFilter );
		}
		public static void ExtractZip(string zipFileName, string targetDirectory,
			string fileFilter=""){
			ZipTool.ExtractZip (zipFileName, targetDirectory, fileFilter);
		}

	}
}
