/*
 * Binds a message reader and writer object to Lua so scripts can pull typed values out of a
 * BinaryReader and push typed values in. getInstance is the static entry that hands Lua the shared
 * object, and every other binding is an instance call with that object at stack index 1. On the
 * receiving side, SetRecvMsg takes a UInt16 and a BinaryReader. After that, each Read function
 * returns one value (a byte, short, int, float, double, string or boolean) to Lua. On the sending
 * side, SetSendMsgType, WriteBegin, the Write functions and Send each take their values from Lua
 * as numbers or strings. The wrappers keep no state of their own: each call reads its arguments,
 * invokes one MsgHandler method and pushes at most one result.
 */
using System;
using LuaInterface;


public class CALNORIX_OldPrjAdapter_MsgHandlerWrap
{
	/// <summary>
	/// Every function is registered under the same spelling it has in C#, so Lua scripts must use
	/// these exact names, including the mixed getInstance and ReadChar casing.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CALNORIX.OldPrjAdapter.MsgHandler), typeof(System.Object));
		L.RegFunction("getInstance", new LuaCSFunction(getInstance));
		L.RegFunction("SetRecvMsg", new LuaCSFunction(SetRecvMsg));
		L.RegFunction("ReadChar", new LuaCSFunction(ReadChar));
		L.RegFunction("ReadUChar", new LuaCSFunction(ReadUChar));
		L.RegFunction("ReadShort", new LuaCSFunction(ReadShort));
		L.RegFunction("ReadUShort", new LuaCSFunction(ReadUShort));
		L.RegFunction("ReadInt", new LuaCSFunction(ReadInt));
		L.RegFunction("ReadUInt", new LuaCSFunction(ReadUInt));
		L.RegFunction("ReadLL", new LuaCSFunction(ReadLL));
		L.RegFunction("ReadFloat", new LuaCSFunction(ReadFloat));
		L.RegFunction("ReadDouble", new LuaCSFunction(ReadDouble));
		L.RegFunction("ReadStrN", new LuaCSFunction(ReadStrN));
		L.RegFunction("ReadResult", new LuaCSFunction(ReadResult));
		L.RegFunction("GetSendMsgType", new LuaCSFunction(GetSendMsgType));
		L.RegFunction("SetSendMsgType", new LuaCSFunction(SetSendMsgType));
		L.RegFunction("WriteBegin", new LuaCSFunction(WriteBegin));
		L.RegFunction("WriteChar", new LuaCSFunction(WriteChar));
		L.RegFunction("WriteUChar", new LuaCSFunction(WriteUChar));
		L.RegFunction("WriteShort", new LuaCSFunction(WriteShort));
		L.RegFunction("WriteUShort", new LuaCSFunction(WriteUShort));
		L.RegFunction("WriteInt", new LuaCSFunction(WriteInt));
		L.RegFunction("WriteUInt", new LuaCSFunction(WriteUInt));
		L.RegFunction("WriteLL", new LuaCSFunction(WriteLL));
		L.RegFunction("WriteFloat", new LuaCSFunction(WriteFloat));
		L.RegFunction("WriteDouble", new LuaCSFunction(WriteDouble));
		L.RegFunction("WriteStrN", new LuaCSFunction(WriteStrN));
		L.RegFunction("WriteStr", new LuaCSFunction(WriteStr));
		L.RegFunction("Send", new LuaCSFunction(Send));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		try
		{
			// Zero arguments: getInstance is static and must be called with a dot, since a colon
			// call would add self and fail this check.
			ToLua.CheckArgsCount(L, 0);
			CALNORIX.OldPrjAdapter.MsgHandler o = CALNORIX.OldPrjAdapter.MsgHandler.getInstance();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRecvMsg(IntPtr L)
	{
		try
		{
			// Three slots are counted because self occupies slot 1, leaving the message type at 2
			// and the reader at 3.
			ToLua.CheckArgsCount(L, 3);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The type arrives as a Lua number and is narrowed to UInt16 by the cast; a whole
			// number such as 1024 passes through unchanged, while 1024.7 becomes 1024.
			System.UInt16 arg0 = (System.UInt16)LuaDLL.luaL_checknumber(L, 2);
			// The reader has to be a BinaryReader object already held by Lua; a Lua string or
			// table fails CheckObject and raises an error.
			System.IO.BinaryReader arg1 = (System.IO.BinaryReader)ToLua.CheckObject(L, 3, typeof(System.IO.BinaryReader));
			obj.SetRecvMsg(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadChar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// ReadChar returns a Byte, the same C# type as ReadUChar, so both push a value from 0
			// to 255 and a script sees no sign difference between them.
			System.Byte o = obj.ReadChar();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUChar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.Byte o = obj.ReadUChar();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadShort(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The signed Int16 is widened to a Lua integer, so negative values reach Lua as
			// negative numbers.
			System.Int16 o = obj.ReadShort();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUShort(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// UInt16 results stay within 0 to 65535 when pushed.
			System.UInt16 o = obj.ReadUShort();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.Int32 o = obj.ReadInt();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadUInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.UInt32 o = obj.ReadUInt();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadLL(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// ReadLL hands back a Double rather than a 64-bit integer, so it goes out through
			// lua_pushnumber; whole numbers above 2^53 cannot all be held exactly in a double.
			System.Double o = obj.ReadLL();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The Single is widened to double for Lua, so a stored 0.1f arrives as
			// 0.100000001490116..., not as 0.1.
			System.Single o = obj.ReadFloat();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadDouble(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.Double o = obj.ReadDouble();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadStrN(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The length is truncated to Int32 before ReadStrN sees it; a Lua value of 16.5 asks
			// for 16.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.String o = obj.ReadStrN(arg0);
			// The returned C# string is pushed as a Lua string and becomes the one result.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadResult(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.Boolean o = obj.ReadResult();
			// ReadResult's Boolean maps directly to Lua true or false.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSendMsgType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The stored UInt16 comes back as a plain Lua integer in 0 to 65535.
			System.UInt16 o = obj.GetSendMsgType();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSendMsgType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The same narrowing applies as in SetRecvMsg: the double is cut to UInt16 before
			// SetSendMsgType receives it.
			System.UInt16 arg0 = (System.UInt16)LuaDLL.luaL_checknumber(L, 2);
			obj.SetSendMsgType(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteBegin(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// WriteBegin takes only self and returns nothing to Lua.
			obj.WriteBegin();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteChar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The cast to Byte drops the fraction, so 65.9 is passed on as 65.
			System.Byte arg0 = (System.Byte)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteChar(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteUChar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// Identical conversion to WriteChar; both pass a Byte, only the C# method called
			// differs.
			System.Byte arg0 = (System.Byte)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteUChar(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteShort(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The cast truncates toward zero rather than flooring, so -2.5 becomes -2, not -3.
			System.Int16 arg0 = (System.Int16)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteShort(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteUShort(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.UInt16 arg0 = (System.UInt16)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteUShort(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// A Lua number such as 7.99 is handed to WriteInt as 7.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteInt(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteUInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// Negative or fractional Lua numbers still pass through this cast; 3.6 becomes 3.
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteUInt(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteLL(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The argument has already travelled as a double, so a 64-bit value beyond 2^53 may
			// have lost its low digits before this cast to Int64.
			System.Int64 arg0 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteLL(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// Narrowing to Single rounds to the nearest float, so 0.1 from Lua is passed as
			// 0.100000001490116...
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteFloat(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteDouble(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// No narrowing happens here: the Lua number is already a double.
			System.Double arg0 = (System.Double)LuaDLL.luaL_checknumber(L, 2);
			obj.WriteDouble(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteStrN(IntPtr L)
	{
		try
		{
			// Three slots: self, the string and an Int32 second argument.
			ToLua.CheckArgsCount(L, 3);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			// Both values go to WriteStrN unchanged apart from the Int32 truncation, and its
			// Boolean becomes the single Lua result.
			System.Boolean o = obj.WriteStrN(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WriteStr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			System.String arg0 = ToLua.CheckString(L, 2);
			// WriteStr takes only the string, and its Int32 return value is pushed as a Lua
			// integer.
			System.Int32 o = obj.WriteStr(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CALNORIX.OldPrjAdapter.MsgHandler obj = (CALNORIX.OldPrjAdapter.MsgHandler)ToLua.CheckObject(L, 1, typeof(CALNORIX.OldPrjAdapter.MsgHandler));
			// The UInt32 comes from the same double-to-integer cast as the other arguments; 5.0
			// becomes 5.
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			System.Boolean o = obj.Send(arg0);
			// Send's Boolean is returned to Lua so the script can test whether it succeeded.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
