/*
 * Lets Lua set the sprite name and frame count of a SpriteAnimTool found through its component
 * handle.
 */
using WelveZo;
using LuaInterface;
using UnityEngine;
namespace CALNORIX
{
	public class SpriteAnimToolToLua:ComponentToLua<SpriteAnimTool>
	{
		public SpriteAnimToolToLua ()
		{

		}
		public static void SetSpriteNameAndNum(int comHandle,string name,int pic_num)
		{
			SpriteAnimTool com = SpriteAnimToolToLua.GetCom (comHandle);
			com.SetSpriteNameAndNum (name , pic_num);
		}

	}

}
