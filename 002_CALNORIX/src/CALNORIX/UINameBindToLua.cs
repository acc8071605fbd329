/*
 * Looks up GameObjects bound by name in a UINameBind and returns them to Lua as pool handles. Each
 * handle is tied to the object behind the component handle through comHandleToObjHandle.
 */
using WelveZo;
using Nirvana;

namespace CALNORIX
{
	public class UINameBindToLua:ComponentToLua<Nirvana.UINameBind>
	{
		public UINameBindToLua (){}
		public static int Find(int comHandle , string name)
		{
			UINameBind com = UINameBindToLua.GetCom (comHandle);
            UnityEngine.GameObject obj = com.Find (name);
			// A name with no bound object yields ToLuaAccelerator.NULL.
			if(obj == null)
			{
				return ToLuaAccelerator.NULL;
			}
			return LuaObjectPool.singleton().NewGameObject(obj , LuaObjectPool.ObjHolder.comHandleToObjHandle (comHandle));
		}
		public static int FindForce(int comHandle , string name)
		{
			UINameBind com = UINameBindToLua.GetCom (comHandle);
            UnityEngine.GameObject obj = com.Find (name);
			if(obj == null)
			{
				return ToLuaAccelerator.NULL;
			}
			// Same as Find, except that it registers the object through ForceNewGameObject instead
			// of NewGameObject.
			return LuaObjectPool.singleton().ForceNewGameObject(obj , LuaObjectPool.ObjHolder.comHandleToObjHandle (comHandle));
		}
		public static UINameBind.BindPair[] Search(int comHandle , string name)
		{
			UINameBind com = UINameBindToLua.GetCom (comHandle);
			return com.Search (name);
		}
		public static string[] GetAllKeys(int comHandle)
		{
			// Collects the names in the order GetAllKeys returns the bind pairs, which is also the
			// order GetAllHandle uses.
			BetterList<string> reData = new BetterList<string> ();
            UINameBind com = UINameBindToLua.GetCom (comHandle);
			UINameBind.BindPair[] dict = com.GetAllKeys ();
			for(int i = 0 ;i< dict.Length ;++i)
			{
				reData.Add (dict[i].Name);
			}
			return reData.ToArray ();
		}
		/// <summary>
		/// Returns one handle per bind pair, parallel to GetAllKeys. Pairs with no widget give
		/// ToLuaAccelerator.NULL, and pairs whose name equals name reuse the handle that
		/// FindGameObjectHandle finds. Every other pair is registered anew with the owner handle.
		/// </summary>
		public static int[] GetAllHandle (int comHandle ,string name)
		{
			BetterList<int> reData = new BetterList<int> ();
            UINameBind com = UINameBindToLua.GetCom (comHandle);
			UINameBind.BindPair[] dict = com.GetAllKeys ();
			for(int i = 0 ;i< dict.Length ;++i)
			{
				int reHandle;
                UnityEngine.GameObject obj = dict[i].Widget;
				if(obj == null)
				{
					reHandle = ToLuaAccelerator.NULL;
				}else if(dict[i].Name == name)
				{
					// 同名同对象以第一个为准
					reHandle = LuaObjectPool.singleton().FindGameObjectHandle (obj);
				}else
				{
					reHandle = LuaObjectPool.singleton().NewGameObject(obj , LuaObjectPool.ObjHolder.comHandleToObjHandle(comHandle));	
				}
				reData.Add (reHandle);
			}
			return reData.ToArray ();
		}
		public static void Sort(int comHandle)
		{
			UINameBind com = UINameBindToLua.GetCom (comHandle);
			com.Sort ();
		}
	}
}
