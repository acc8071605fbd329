/*
 * Plays, stops and listens to effects on a UIEffectTool for Lua. The reference object, panel and
 * root arrive as pool handles and become GameObjects, with ToLuaAccelerator.NULL mapping to null.
 */
using UnityEngine;
using LuaInterface;

using System.Net.Sockets;
using WelveZo;

namespace CALNORIX
{
	public class UIEffectToolToLua:ComponentToLua<UIEffectTool>
	{
		public UIEffectToolToLua (){}
		public static string PlayEffect(int comHandle ,string key  ,int objHandle , int panelHandle ,
			LuaFunction func 
			,int enable 
			,int rootHandle)
		{
			UIEffectTool com = UIEffectToolToLua.GetCom (comHandle);

			bool enable_b = enable.intToBool ();
			GameObject refGameObj = null;
			if(objHandle != ToLuaAccelerator.NULL)
			{
				refGameObj = LuaObjectPool.singleton().GetGameObject(objHandle);
			}
			GameObject panelGameObj = null;
			if(panelHandle != ToLuaAccelerator.NULL)
			{
				panelGameObj = LuaObjectPool.singleton().GetGameObject(panelHandle);
			}
			GameObject rootObj = null;
			if(rootHandle != ToLuaAccelerator.NULL)
			{
				rootObj = LuaObjectPool.singleton ().GetGameObject (rootHandle);
			}


			// The second argument, true, starts the effect, and the returned string comes straight
			// from PlayEffect.
			return com.PlayEffect (key , true , refGameObj , panelGameObj  , func ,enable_b ,rootObj);

		}
		public static void StopEffect(int comHandle ,string key)
		{
			UIEffectTool com = UIEffectToolToLua.GetCom (comHandle);

			// Stopping reuses PlayEffect with false and null targets, so only key identifies the
			// effect.
			com.PlayEffect (key , false , null , null  , null ,false ,null );
		}

		public static void ListenEvent(int comHandle , string eventName ,LuaFunction func)
		{
			UIEffectTool com = UIEffectToolToLua.GetCom (comHandle);
			// Wraps func so that the finish of the named event invokes it. func is called without
			// a null check, so Lua must supply one.
			com.SetOnFinished (eventName , ()=>{
				func.Call () ;
			});
		}
		public static void ShowBeginEffect(int comHandle)
		{
			UIEffectTool com = UIEffectToolToLua.GetCom (comHandle);
			com.SetBeginEffectOnOrOff (true);
		}
		public static void UnShowBeginEffect(int comHandle)
		{
			UIEffectTool com = UIEffectToolToLua.GetCom (comHandle);
			com.SetBeginEffectOnOrOff (false);
		}
		

		

	}
}
