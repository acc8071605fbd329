/*
 * Starts WWWTool downloads, uploads and form posts for Lua, routing success and failure to
 * optional LuaFunction callbacks.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Crystal;
using LuaInterface;

namespace CALNORIX
{
	public class WWWToolToLua
	{
		public WWWToolToLua ()
		{
		}


		public static void DownLoad(string url, string savepath, LuaFunction fun, LuaFunction failFun=null){
			WWWTool.StartDownLoad (url, savepath, (byte[] data)=>{
				if(fun != null){
					// The success callback gets the downloaded bytes together with the url and
					// savepath that were passed in, so one Lua handler can tell several downloads
					// apart.
					fun.Call (data, url , savepath);
				}
			}, ()=>{
				// Failure callbacks take no arguments, and a null one is skipped.
				if(failFun != null){
					failFun.Call ();
				}
			});
		}
		public static void UpLoad(string url, string filePath, LuaFunction fun=null, LuaFunction failFun=null){
			WWWTool.StartUpLoad (url, filePath, ()=>{
				if(fun != null){
					fun.Call ();
				}
			}, ()=>{
				if(failFun != null){
					failFun.Call ();
				}
			});
		}
		public static void UpLoadData(string url, byte[] data, LuaFunction fun=null, LuaFunction failFun=null) {
			WWWTool.StartUpLoad (url, data, ()=>{
				if(fun != null){
					fun.Call ();
				}
			}, ()=>{
				if(failFun != null){
					failFun.Call ();
				}
			});
		}
		public static void SendForm(string url,string formStr , LuaFunction fun=null, LuaFunction failFun=null){
			WWWTool.StartSendForm (url, formStr, ()=>{
				if(fun != null){
					fun.Call ();
				}
			}, ()=>{
				if(failFun != null){
					failFun.Call ();
				}
			});
		}


	}
}
