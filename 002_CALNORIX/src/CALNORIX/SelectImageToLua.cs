/*
 * Forwards photo picking, camera capture, texture loading and texture saving to SelectImage2 for
 * Lua, and relays the resulting path to an optional callback.
 */
using UnityEngine;
using LuaInterface;
using System.Net.Sockets;

namespace CALNORIX
{
	public class SelectImageToLua
	{
		public SelectImageToLua ()
		{
		}


		/// <summary>
		/// pickSize and scaleSize default to 100 and 1. A null fun lets the pick run with no
		/// notification.
		/// </summary>
		public static void OpenPhoto(int pickSize = 100, int scaleSize = 1,LuaFunction fun=null){
			SelectImage2.SelectPhoto (pickSize, scaleSize, (path)=>{
				if (fun != null) {
					fun.Call (path);
				}
			});
		}
		public static void OpenCamera(int pickSize = 100, int scaleSize = 1,LuaFunction fun=null){
			SelectImage2.SelectFromCamera (pickSize, scaleSize, (path)=>{
				if (fun != null) {
					fun.Call (path);
				}
			});
		}
		public static Texture2D GetTextureByPath(string path,int size_x = 100 ,int size_y = 100){
			return  SelectImage2.GetTexture (path ,size_x ,size_y);
		}

		public static void SaveTexture(string path,Texture2D tex){
			SelectImage2.SaveTexture (tex,path);
		}
	}
}
