/*
 * Reports the current screen resolution, and entries of Screen.resolutions, to Lua as plain
 * integers.
 */
using UnityEngine;
using LuaInterface;

using WelveZo;
namespace CALNORIX
{
	public static class ScreenToLua
	{
		public static int GetResolutionWidth()
		{
			return Screen.currentResolution.width;
		}
		public static int GetResolutionHeight()
		{
			return Screen.currentResolution.height;
		}
		public static int GetResolutionWidthByIndex(int index)
		{
			// An index at or past the end of the list, or a null list, returns 0 instead of
			// throwing.
			if(Screen.resolutions == null || Screen.resolutions.Length <= index)
			{
				return 0;
			}
			return Screen.resolutions [index].width;
		}
		public static int GetResolutionHeightByIndex(int index)
		{
			if(Screen.resolutions == null || Screen.resolutions.Length <= index)
			{
				return 0;
			}
			return Screen.resolutions [index].height;
		}
	}

}
