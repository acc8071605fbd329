/*
 * Drives a UIDownUpView from Lua through its component handle: it adds items, caps their number,
 * clears them and repositions them.
 */
using UnityEngine;
using LuaInterface;
using System.Net.Sockets;
using WelveZo;

namespace CALNORIX
{
	public class UIDownUpViewToLua:ComponentToLua<UIDownUpView>
	{
		public UIDownUpViewToLua ()
		{

		}
		public static void AddItem(int comHandle,int child_item)
		{
			UIDownUpView com = UIDownUpViewToLua.GetCom (comHandle);
			// The child arrives as a pool handle. Its GameObject is resolved, and only that
			// object's transform is handed to the view.
			GameObject tran = LuaObjectPool.singleton ().GetGameObject (child_item);
			com.AddItem (tran.transform);
		}
		public static void SetMaxNum(int comHandle,int num)
		{
			UIDownUpView com = UIDownUpViewToLua.GetCom (comHandle);
			com.SetMaxNum (num);
		}
		public static void Clear(int comHandle)
		{
			UIDownUpView com = UIDownUpViewToLua.GetCom (comHandle);
			com.Clear ();
		}
		public static void Reposition(int comHandle)
		{
			UIDownUpView com = UIDownUpViewToLua.GetCom (comHandle);
			com.Reposition ();
		}
	}
}
