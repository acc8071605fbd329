/*
 * Lets Lua read named scene data from the SceneDataHolder singleton, returning GameObjects as
 * LuaObjectPool handles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;
using WelveZo;

namespace CALNORIX
{
	public class SceneDataHolderToLua:ComponentToLua<SceneDataHolder>
	{
		public SceneDataHolderToLua (){}
		public static int GetGameObjectData(string key)
		{
			SceneDataHolder instance = SceneDataHolder.singleton ();
			GameObject data = instance.GetGameObjectData (key);
			// A null lookup result yields ToLuaAccelerator.NULL instead of a handle.
			if(data == null)
			{
				return ToLuaAccelerator.NULL;
			}
			return LuaObjectPool.singleton().NewGameObject(data);
		}
		public static Vector3 GetVector3Data(string key)
		{
			SceneDataHolder instance = SceneDataHolder.singleton ();
			return instance.GetVector3Data (key);
		}
	}

}
