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
			Texture2D reData = TextureTool.CutTexture (tex, radius);
			return reData;
		}
		public static Texture2D ScaleTexture(Texture2D tex ,int target_width ,int target_height)
		{
			Texture2D reData = TextureTool.ScaleTexture (tex, target_width, target_height);
			return reData;
		}

		public static byte[] GetDataPNG(Texture2D tex)
		{
			byte[] data = tex.EncodeToPNG ();
			return data;
		}
		public static byte[] GetDataJPG(Texture2D tex)
		{
			byte[] data = tex.EncodeToJPG ();
			return data;
		}

		public static void SetData(Texture2D tex , byte[] data)
		{
			tex.LoadImage (data);

		}


	}
}
