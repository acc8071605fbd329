/*
 * Exposes TextureTool cutting and scaling to Lua, along with Unity's PNG and JPG encoding and
 * decoding of a Texture2D.
 */
using UnityEngine;
using LuaInterface;
using WelveZo;
using System.Net.Sockets;


namespace CALNORIX
{
	public class TextureToolToLua
	{
		public TextureToolToLua ()
		{

		}

		public static Texture2D CutTexture(Texture2D tex ,float radius = 0.5f)
		{
			return TextureTool.CutTexture (tex, radius);
		}
		public static Texture2D ScaleTexture(Texture2D tex ,int target_width ,int target_height)
		{
			return TextureTool.ScaleTexture (tex, target_width, target_height);
		}

		public static byte[] GetDataPNG(Texture2D tex)
		{
			return tex.EncodeToPNG ();
		}
		public static byte[] GetDataJPG(Texture2D tex)
		{
			return tex.EncodeToJPG ();
		}

		public static void SetData(Texture2D tex , byte[] data)
		{
			// LoadImage replaces the texture's pixels and size with the decoded PNG or JPG data.
			tex.LoadImage (data);

		}


	}
}
