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
			if(data == null)
			{
				return ToLuaAccelerator.NULL;
			}
			int reHandle = LuaObjectPool.singleton().NewGameObject(data);
			return reHandle;
		}
		public static Vector3 GetVector3Data(string key)
		{
			SceneDataHolder instance = SceneDataHolder.singleton ();
			Vector3 data = instance.GetVector3Data (key);
			return data;
		}
	}

}
