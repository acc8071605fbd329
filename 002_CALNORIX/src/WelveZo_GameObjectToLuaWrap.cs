/*
 * Exposes a static Lua table named GameObjectToLua whose entries forward to
 * WelveZo.GameObjectToLua, where most arguments and results cross the boundary as Int32 values.
 * Each entry checks the argument count and truncates numeric slots to Int32 or narrows them to
 * Single. It converts vectors with ToLua.ToVector3, calls the C# method, and pushes zero, one, two
 * or three results. When the C# signature uses out parameters, those slots still count in the
 * argument check, so Lua must pass placeholder values that are never read. GetComponentInChildren
 * is the one entry that picks between two C# overloads by argument count, and every C# exception
 * becomes a Lua error.
 */
using System;
using LuaInterface;


public class WelveZo_GameObjectToLuaWrap
{
	/// <summary>
	/// Register must run before Lua touches GameObjectToLua, and the RegFunction calls must stay
	/// between BeginStaticLibs and EndStaticLibs. The Lua names match the C# names exactly,
	/// including AddComponnent and the lower-case setVector3LocalPosition and setInt3LocalPosition,
	/// so scripts must use them as written.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("GameObjectToLua");
		L.RegFunction("New", new LuaCSFunction(New));
		L.RegFunction("GetName", new LuaCSFunction(GetName));
		L.RegFunction("SetName", new LuaCSFunction(SetName));
		L.RegFunction("NewWithNameParent", new LuaCSFunction(NewWithNameParent));
		L.RegFunction("Instantiate", new LuaCSFunction(Instantiate));
		L.RegFunction("InstantiateByParent", new LuaCSFunction(InstantiateByParent));
		L.RegFunction("Reset", new LuaCSFunction(Reset));
		L.RegFunction("InstantiateByBrother", new LuaCSFunction(InstantiateByBrother));
		L.RegFunction("SetParent", new LuaCSFunction(SetParent));
		L.RegFunction("ChangeLayer", new LuaCSFunction(ChangeLayer));
		L.RegFunction("SetBrother", new LuaCSFunction(SetBrother));
		L.RegFunction("Find", new LuaCSFunction(Find));
		L.RegFunction("Destroy", new LuaCSFunction(Destroy));
		L.RegFunction("DestroyObjHandle", new LuaCSFunction(DestroyObjHandle));
		L.RegFunction("SetLocalPosition", new LuaCSFunction(SetLocalPosition));
		L.RegFunction("SetLocalScale", new LuaCSFunction(SetLocalScale));
		L.RegFunction("GetLocalScale", new LuaCSFunction(GetLocalScale));
		L.RegFunction("SetLocalRotation", new LuaCSFunction(SetLocalRotation));
		L.RegFunction("GetLocalPosition", new LuaCSFunction(GetLocalPosition));
		L.RegFunction("SetPosition", new LuaCSFunction(SetPosition));
		L.RegFunction("GetPosition", new LuaCSFunction(GetPosition));
		L.RegFunction("SetLocalEulerAngles", new LuaCSFunction(SetLocalEulerAngles));
		L.RegFunction("SetLocalEulerAnglesByQuaternion", new LuaCSFunction(SetLocalEulerAnglesByQuaternion));
		L.RegFunction("GetLocalEulerAngles", new LuaCSFunction(GetLocalEulerAngles));
		L.RegFunction("GetForward", new LuaCSFunction(GetForward));
		L.RegFunction("SetForward", new LuaCSFunction(SetForward));
		L.RegFunction("SetUp", new LuaCSFunction(SetUp));
		L.RegFunction("InverseTransformDirection", new LuaCSFunction(InverseTransformDirection));
		L.RegFunction("TransformDirection", new LuaCSFunction(TransformDirection));
		L.RegFunction("TransformPoint", new LuaCSFunction(TransformPoint));
		L.RegFunction("InverseTransformPoint", new LuaCSFunction(InverseTransformPoint));
		L.RegFunction("AddComponnent", new LuaCSFunction(AddComponnent));
		L.RegFunction("GetComponent", new LuaCSFunction(GetComponent));
		L.RegFunction("AddComponnentByType", new LuaCSFunction(AddComponnentByType));
		L.RegFunction("GetComponentByName", new LuaCSFunction(GetComponentByName));
		L.RegFunction("TryGetComponentByName", new LuaCSFunction(TryGetComponentByName));
		L.RegFunction("FindChildByComponent", new LuaCSFunction(FindChildByComponent));
		L.RegFunction("TryGetComponent", new LuaCSFunction(TryGetComponent));
		L.RegFunction("GetAndAddComponent", new LuaCSFunction(GetAndAddComponent));
		L.RegFunction("DetachChildren", new LuaCSFunction(DetachChildren));
		L.RegFunction("CleanChildren", new LuaCSFunction(CleanChildren));
		L.RegFunction("GetChildCount", new LuaCSFunction(GetChildCount));
		L.RegFunction("RemoveAllChild", new LuaCSFunction(RemoveAllChild));
		L.RegFunction("GetBoxSize", new LuaCSFunction(GetBoxSize));
		L.RegFunction("GetPanelInParent", new LuaCSFunction(GetPanelInParent));
		L.RegFunction("GetComponentInChildren", new LuaCSFunction(GetComponentInChildren));
		L.RegFunction("GetChild", new LuaCSFunction(GetChild));
		L.RegFunction("SetActive", new LuaCSFunction(SetActive));
		L.RegFunction("GetActive", new LuaCSFunction(GetActive));
		L.RegFunction("GetGameObject", new LuaCSFunction(GetGameObject));
		L.RegFunction("DontDestroyOnLoad", new LuaCSFunction(DontDestroyOnLoad));
		L.RegFunction("GetVector3LocalPosition", new LuaCSFunction(GetVector3LocalPosition));
		L.RegFunction("GetInt3LocalPosition", new LuaCSFunction(GetInt3LocalPosition));
		L.RegFunction("setVector3LocalPosition", new LuaCSFunction(setVector3LocalPosition));
		L.RegFunction("setInt3LocalPosition", new LuaCSFunction(setInt3LocalPosition));
		L.RegFunction("FindChildsByComponent", new LuaCSFunction(FindChildsByComponent));
		L.RegFunction("SetGameObjectsActive", new LuaCSFunction(SetGameObjectsActive));
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute lets ahead-of-time compiled builds pass this static method to native Lua, and
	/// the returned int tells Lua how many results were pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int New(IntPtr L)
	{
		try
		{
			// New takes no Lua arguments, and CheckArgsCount rejects even a single explicit nil
			// because Lua counts it as one value.
			ToLua.CheckArgsCount(L, 0);
			System.Int32 o = WelveZo.GameObjectToLua.New();
			// The Int32 result is pushed to Lua as a number, which Lua can then pass as the first
			// argument of the other entries.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The number is truncated toward zero before use, so 12.7 and 12.2 both reach GetName
			// as 12.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String o = WelveZo.GameObjectToLua.GetName(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// SetName takes (Int32, string) and pushes nothing, so Lua receives no result.
			System.String arg1 = ToLua.CheckString(L, 2);
			WelveZo.GameObjectToLua.SetName(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int NewWithNameParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The order here is string first and number second, the reverse of Find and SetName.
			System.String arg0 = ToLua.CheckString(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.NewWithNameParent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Instantiate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Instantiate takes one Int32 and returns one Int32, pushed to Lua as a number.
			System.Int32 o = WelveZo.GameObjectToLua.Instantiate(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InstantiateByParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// InstantiateByParent and InstantiateByBrother take two Int32 values in the same order
			// and each returns a single Int32.
			System.Int32 o = WelveZo.GameObjectToLua.InstantiateByParent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Reset returns nothing, so the callback reports zero results to Lua.
			WelveZo.GameObjectToLua.Reset(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InstantiateByBrother(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.InstantiateByBrother(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// SetParent, ChangeLayer and SetBrother all take two truncated numbers and push
			// nothing back.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.GameObjectToLua.SetParent(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeLayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The second number is truncated too, so ChangeLayer(id, 8.6) passes 8.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.GameObjectToLua.ChangeLayer(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBrother(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.GameObjectToLua.SetBrother(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Find(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			// Find takes (Int32, string) and returns one Int32 to Lua as a number.
			System.Int32 o = WelveZo.GameObjectToLua.Find(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Destroy and DestroyObjHandle both return an Int32 result, unlike the other entries
			// here that take only one Int32, which return nothing.
			System.Int32 o = WelveZo.GameObjectToLua.Destroy(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DestroyObjHandle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.GameObjectToLua.DestroyObjHandle(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// ToVector3 converts slot 2 to a Vector3. SetLocalPosition, SetLocalScale,
			// SetLocalRotation, SetPosition, SetLocalEulerAngles, SetForward and SetUp all share
			// this (Int32, Vector3) shape and push nothing.
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.GameObjectToLua.SetLocalPosition(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.GameObjectToLua.SetLocalScale(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.GetLocalScale(arg0);
			// A Vector3 result is pushed as one Lua value, in contrast with GetLocalPosition and
			// GetPosition below, which return three separate numbers.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalRotation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.GameObjectToLua.SetLocalRotation(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalPosition(IntPtr L)
	{
		try
		{
			// Four arguments are required although only slot 1 is read, because the three out
			// parameters are counted as Lua arguments, so a call looks like GetLocalPosition(id,
			// 0, 0, 0).
			ToLua.CheckArgsCount(L, 4);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1;
			System.Single arg2;
			System.Single arg3;
			// The out values are filled by the C# call and then pushed in the order of the out
			// parameters.
			WelveZo.GameObjectToLua.GetLocalPosition(arg0, out arg1, out arg2, out arg3);
			LuaDLL.lua_pushnumber(L, arg1);
			LuaDLL.lua_pushnumber(L, arg2);
			LuaDLL.lua_pushnumber(L, arg3);
			// Three results go back, so Lua receives them as a multiple return, for example local
			// a, b, c = GetLocalPosition(id, 0, 0, 0).
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.GameObjectToLua.SetPosition(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPosition(IntPtr L)
	{
		try
		{
			// As with GetLocalPosition, four values must be passed, slots 2 to 4 are ignored, and
			// three numbers come back.
			ToLua.CheckArgsCount(L, 4);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1;
			System.Single arg2;
			System.Single arg3;
			WelveZo.GameObjectToLua.GetPosition(arg0, out arg1, out arg2, out arg3);
			LuaDLL.lua_pushnumber(L, arg1);
			LuaDLL.lua_pushnumber(L, arg2);
			LuaDLL.lua_pushnumber(L, arg3);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalEulerAngles(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.GameObjectToLua.SetLocalEulerAngles(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalEulerAnglesByQuaternion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// Each Single is narrowed from a Lua double, so 0.1 becomes the nearest float and
			// keeps only about seven significant digits.
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (System.Single)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.GameObjectToLua.SetLocalEulerAnglesByQuaternion(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLocalEulerAngles(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// GetLocalEulerAngles and GetForward each return a Vector3 pushed as one Lua value
			// rather than as three numbers.
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.GetLocalEulerAngles(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetForward(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.GetForward(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetForward(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.GameObjectToLua.SetForward(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			WelveZo.GameObjectToLua.SetUp(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InverseTransformDirection(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			// InverseTransformDirection, TransformDirection, TransformPoint and
			// InverseTransformPoint each take an (Int32, Vector3) pair and return one Vector3,
			// pushed as a single Lua value.
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.InverseTransformDirection(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TransformDirection(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.TransformDirection(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TransformPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.TransformPoint(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InverseTransformPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.InverseTransformPoint(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddComponnent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			// AddComponnent, GetComponent, FindChildByComponent, TryGetComponent and
			// GetAndAddComponent all take two truncated numbers and return one Int32 to Lua as a
			// number.
			System.Int32 o = WelveZo.GameObjectToLua.AddComponnent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.GetComponent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddComponnentByType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// CheckObject requires slot 2 to hold a System.Type object, and other Lua types raise
			// an error before AddComponnentByType is called.
			System.Type arg1 = (System.Type)ToLua.CheckObject(L, 2, typeof(System.Type));
			System.Int32 o = WelveZo.GameObjectToLua.AddComponnentByType(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponentByName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// GetComponentByName and TryGetComponentByName take the component as a string rather
			// than as an Int32, but they still return an Int32.
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.GetComponentByName(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryGetComponentByName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.TryGetComponentByName(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindChildByComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.FindChildByComponent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TryGetComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.TryGetComponent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAndAddComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.GetAndAddComponent(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DetachChildren(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// DetachChildren, CleanChildren and RemoveAllChild each take one Int32 and push
			// nothing back.
			WelveZo.GameObjectToLua.DetachChildren(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CleanChildren(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.GameObjectToLua.CleanChildren(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChildCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The child count comes back as one Lua number.
			System.Int32 o = WelveZo.GameObjectToLua.GetChildCount(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveAllChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			WelveZo.GameObjectToLua.RemoveAllChild(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBoxSize(IntPtr L)
	{
		try
		{
			// Three arguments are required though only slot 1 is read, because the two out
			// parameters are counted, so Lua passes two placeholders and receives two numbers.
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1;
			System.Single arg2;
			WelveZo.GameObjectToLua.GetBoxSize(arg0, out arg1, out arg2);
			LuaDLL.lua_pushnumber(L, arg1);
			LuaDLL.lua_pushnumber(L, arg2);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPanelInParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.GameObjectToLua.GetPanelInParent(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponentInChildren(IntPtr L)
	{
		try
		{
			// The argument count selects the C# overload, since GetComponentInChildren has a
			// two-argument and a three-argument form, and so CheckArgsCount is not used here.
			int count = LuaDLL.lua_gettop(L);

			// TypeChecker.CheckTypes confirms that slots 1 and 2 hold values convertible to Int32
			// before they are read, so GetComponentInChildren(7, 2) takes this branch.
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32)))
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32[] o = WelveZo.GameObjectToLua.GetComponentInChildren(arg0, arg1);
				// The Int32 array is pushed as one Lua value, not spread over several results.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(System.Int32), typeof(System.Int32), typeof(System.Int32)))
			{
				// A third number selects the three-argument overload, so (7, 2, 1) lands here.
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
				System.Int32[] o = WelveZo.GameObjectToLua.GetComponentInChildren(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Any other count or type mix, such as a single argument or a string in slot 2,
				// raises this error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: WelveZo.GameObjectToLua.GetComponentInChildren");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = WelveZo.GameObjectToLua.GetChild(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActive(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// The active flag arrives as a truncated number rather than a Lua boolean, and
			// GetActive likewise returns a number, not true or false.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.GameObjectToLua.SetActive(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetActive(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 o = WelveZo.GameObjectToLua.GetActive(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.GameObject o = WelveZo.GameObjectToLua.GetGameObject(arg0);
			// Unlike the Int32 results elsewhere in this table, this pushes the
			// UnityEngine.GameObject itself as a Unity object value.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DontDestroyOnLoad(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			// DontDestroyOnLoad takes one Int32 and pushes nothing back.
			WelveZo.GameObjectToLua.DontDestroyOnLoad(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetVector3LocalPosition(IntPtr L)
	{
		try
		{
			// The call takes no arguments, and the Vector3 comes back as one Lua value.
			ToLua.CheckArgsCount(L, 0);
			UnityEngine.Vector3 o = WelveZo.GameObjectToLua.GetVector3LocalPosition();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInt3LocalPosition(IntPtr L)
	{
		try
		{
			// Three arguments are required yet none is read, because all three slots stand for out
			// parameters, so Lua passes three placeholders and gets three numbers back.
			ToLua.CheckArgsCount(L, 3);
			System.Single arg0;
			System.Single arg1;
			System.Single arg2;
			WelveZo.GameObjectToLua.GetInt3LocalPosition(out arg0, out arg1, out arg2);
			LuaDLL.lua_pushnumber(L, arg0);
			LuaDLL.lua_pushnumber(L, arg1);
			LuaDLL.lua_pushnumber(L, arg2);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setVector3LocalPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// setVector3LocalPosition takes only a Vector3 and no leading Int32, unlike
			// SetLocalPosition above.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 1);
			WelveZo.GameObjectToLua.setVector3LocalPosition(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setInt3LocalPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// Each number is narrowed to Single, so 1.5 stays exact while 0.1 is rounded to the
			// nearest float.
			System.Single arg0 = (System.Single)LuaDLL.luaL_checknumber(L, 1);
			System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (System.Single)LuaDLL.luaL_checknumber(L, 3);
			WelveZo.GameObjectToLua.setInt3LocalPosition(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindChildsByComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			// Three Int32 values go in and an Int32 array comes out, pushed as a single Lua value.
			System.Int32[] o = WelveZo.GameObjectToLua.FindChildsByComponent(arg0, arg1, arg2);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGameObjectsActive(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// CheckObject requires slot 1 to hold a C# GameObject[] object, and any other Lua type
			// raises an error before the call.
			UnityEngine.GameObject[] arg0 = (UnityEngine.GameObject[])ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject[]));
			// The second number is truncated to Int32 and passed to SetGameObjectsActive once for
			// the whole array.
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			WelveZo.GameObjectToLua.SetGameObjectsActive(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
