/*
 * Lets Lua query the terrain height at an x,z point through a TerrainNavData component handle.
 */
using UnityEngine;
using LuaInterface;
using WelveZo;

namespace CALNORIX
{
	public class TerrainNavDataToLua:ComponentToLua<TerrainNavData>
	{
		public TerrainNavDataToLua (){}
		public static float GetHeight(int comHandle , float x , float z)
		{
			TerrainNavData com = TerrainNavDataToLua.GetCom (comHandle);
			return com.GetHeight (x ,z);
		}
	}
}
