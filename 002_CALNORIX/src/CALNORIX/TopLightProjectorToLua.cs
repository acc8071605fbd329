/*
 * Forwards TopLightProjector settings from Lua, turning pool handles into GameObjects and integer
 * flags into booleans.
 */
using UnityEngine;
using LuaInterface;
using Crystal;
using WelveZo;


namespace CALNORIX
{
	public static class TopLightProjectorToLua
	{
		public static void SetPosTracking(int objHandle)
		{
			// ToLuaAccelerator.NULL clears the tracked object, and any other handle is resolved
			// through LuaObjectPool.
			if(objHandle == ToLuaAccelerator.NULL){
				TopLightProjector.SetPosTracking (null);
			}else{
				GameObject obj = LuaObjectPool.singleton().GetGameObject(objHandle);
				TopLightProjector.SetPosTracking (obj);
			}
		} 
		/// <summary>
		/// Lua passes the flag as an int, which intToBool converts.
		/// </summary>
		public static void SetEnable(int enable)
		{
			TopLightProjector.SetEnable (enable.intToBool ());
		}
		public static void SetRange(float range)
		{
			TopLightProjector.SetRange (range);
		}
		public static void SetIntensity(float intensity)
		{
			TopLightProjector.SetIntensity (intensity);
		}
		public static void SetPower(float power)
		{
			TopLightProjector.SetPower (power);
		}
	}

}
