/*
 * Exposes compression helpers from CALNORIX.ZipToolToLua to Lua as the static table ZipToolToLua:
 * bzip2 and gzip compression and decompression of byte arrays, plus creating and extracting zip
 * files by path. Byte arrays travel in and out as byte[] objects, and the file calls return
 * nothing. The Lua names keep the C# spellings with their mixed capitalisation, so Lua code must
 * call Bzip2Compress, BZip2Decompress, GZipCompress and GzipDecompress exactly as written.
 */
using System;
using LuaInterface;


public class CALNORIX_ZipToolToLuaWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("ZipToolToLua");
		L.RegFunction("Bzip2Compress", new LuaCSFunction(Bzip2Compress));
		L.RegFunction("BZip2Decompress", new LuaCSFunction(BZip2Decompress));
		L.RegFunction("GZipCompress", new LuaCSFunction(GZipCompress));
		L.RegFunction("GzipDecompress", new LuaCSFunction(GzipDecompress));
		L.RegFunction("CreateZipFile", new LuaCSFunction(CreateZipFile));
		L.RegFunction("ExtractZip", new LuaCSFunction(ExtractZip));
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Bzip2Compress(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// One argument calls the single-parameter overload. Two arguments also pass an integer
			// truncated from Lua's number, so 9.5 becomes 9.
			if (count == 1 && TypeChecker.CheckTypes(L, 1, typeof(System.Byte[])))
			{
				System.Byte[] arg0 = (System.Byte[])ToLua.CheckObject(L, 1, typeof(System.Byte[]));
				System.Byte[] o = CALNORIX.ZipToolToLua.Bzip2Compress(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.Byte[]), typeof(System.Int32)))
			{
				System.Byte[] arg0 = (System.Byte[])ToLua.CheckObject(L, 1, typeof(System.Byte[]));
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Byte[] o = CALNORIX.ZipToolToLua.Bzip2Compress(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.ZipToolToLua.Bzip2Compress");
			}
		}
		catch (Exception e)
		{
			// An exception from the C# method is turned into a Lua error here, so Lua can catch it
			// with pcall.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BZip2Decompress(IntPtr L)
	{
		try
		{
			// Decompression has no overloads: it takes exactly one byte[] argument, and anything
			// else raises a Lua error.
			ToLua.CheckArgsCount(L, 1);
			System.Byte[] arg0 = (System.Byte[])ToLua.CheckObject(L, 1, typeof(System.Byte[]));
			System.Byte[] o = CALNORIX.ZipToolToLua.BZip2Decompress(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GZipCompress(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Byte[] arg0 = (System.Byte[])ToLua.CheckObject(L, 1, typeof(System.Byte[]));
			// The compressed bytes come back as one byte[] value.
			System.Byte[] o = CALNORIX.ZipToolToLua.GZipCompress(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GzipDecompress(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Byte[] arg0 = (System.Byte[])ToLua.CheckObject(L, 1, typeof(System.Byte[]));
			System.Byte[] o = CALNORIX.ZipToolToLua.GzipDecompress(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateZipFile(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// CreateZipFile takes two strings, then optionally a boolean and after it a further
			// string. The forms are tried by count, so a string in third place fails the boolean
			// check and ends in the error branch.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				CALNORIX.ZipToolToLua.CreateZipFile(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(System.Boolean)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				// luaL_checkboolean requires a Lua boolean; the branch test has already matched
				// this type.
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				CALNORIX.ZipToolToLua.CreateZipFile(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(System.Boolean), typeof(System.String)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				// The fourth string is accepted only after the boolean and cannot be given without
				// it.
				System.String arg3 = ToLua.CheckString(L, 4);
				CALNORIX.ZipToolToLua.CreateZipFile(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.ZipToolToLua.CreateZipFile");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ExtractZip(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// ExtractZip takes two or three strings; the third is passed on as it is.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				CALNORIX.ZipToolToLua.ExtractZip(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.String), typeof(System.String), typeof(System.String)))
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String arg2 = ToLua.CheckString(L, 3);
				CALNORIX.ZipToolToLua.ExtractZip(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Reached for any count other than two or three, or for a non-string in any
				// position.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CALNORIX.ZipToolToLua.ExtractZip");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
