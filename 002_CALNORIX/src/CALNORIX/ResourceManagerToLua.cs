/*
 * Exposes ResourceManager loading to Lua. Async loads hand their result to a LuaFunction.
 * GameObject variants may clone the asset, then pass a LuaObjectPool handle instead, with
 * ToLuaAccelerator.NULL for a missing or non-GameObject result. Multi-path loads run a coroutine
 * on Nirvana.Scheduler that gathers every result before making one callback. Free variants pass
 * true as LoadObject's trailing argument.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;
using System;
using System.Collections.Generic;
using WelveZo;
using Nirvana;
using Object = UnityEngine.Object;

namespace CALNORIX {
	public class ResourceManagerToLua
	{
		public ResourceManagerToLua ()
		{
		}

		public static void LoadLevel(string levelName,LuaFunction callBack)
		{
            // The callback may be null here, while the other loaders call func directly and so
            // need one.
            ResourceManager.LoadLevel(levelName , ()=>{if(callBack != null){callBack.Call();}});
		}

		/// <summary>
		/// Passes whatever LoadObject delivers, including non-GameObject assets, straight to Lua.
		/// </summary>
		public static void LoadObject(string path, LuaFunction func){
			MonoSingleton<ResourceManager>.Singleton().LoadObject (path, (Object obj)=>{func.Call(obj);});
		}
		public static void LoadObjectFree(string path, LuaFunction func){
			MonoSingleton<ResourceManager>.Singleton().LoadObject (path, (Object obj)=>{func.Call(obj);},true);
		}
		public static void LoadObjectByAssetBundleName(string bundleName ,string assetName, LuaFunction func){
			MonoSingleton<ResourceManager>.Singleton().LoadObject ( new AssetID(bundleName,assetName), (Object obj)=>{func.Call(obj);});
		}
		public static void LoadObjectByAssetBundleNameFree(string bundleName ,string assetName, LuaFunction func){
			MonoSingleton<ResourceManager>.Singleton().LoadObject ( new AssetID(bundleName,assetName), (Object obj)=>{func.Call(obj);},true);
		}

		#region loadgameobject
		public static void LoadGameObject(string path, LuaFunction func,int instance){
			MonoSingleton<ResourceManager>.Singleton().LoadObject (path, (Object obj)=>{
				onGameObjectLoaded(obj,func,instance);
			});
		}
			
		public static void LoadGameObjectFree(string path, LuaFunction func,int instance){
			MonoSingleton<ResourceManager>.Singleton().LoadObject (path, (Object obj)=>{
				onGameObjectLoaded(obj,func,instance);
			},true);
		}
		public static void LoadGameObjectByAssetBundleName(string bundleName ,string assetName, LuaFunction func,int instance){
			MonoSingleton<ResourceManager>.Singleton().LoadObject ( new AssetID(bundleName,assetName), (Object obj)=>{
				onGameObjectLoaded(obj,func,instance);
			});
		}
		public static void LoadGameObjectByAssetBundleNameFree(string bundleName ,string assetName, LuaFunction func,int instance){
			MonoSingleton<ResourceManager>.Singleton().LoadObject ( new AssetID(bundleName,assetName), (Object obj)=>{
				onGameObjectLoaded(obj,func,instance);
			},true);
		}
		/// <summary>
		/// When instance converts to true through intToBool, the asset is cloned and the clone is
		/// registered. Otherwise the loaded asset itself goes into the pool.
		/// </summary>
		static void onGameObjectLoaded(Object obj,LuaFunction func,int instance)
		{
			if(obj != null && obj is GameObject)
			{
				GameObject reObj = (obj as GameObject);
				if(instance.intToBool())
				{
					reObj = GameObject.Instantiate( reObj);
					// Instantiate renames the clone, so the asset's name is copied back.
					reObj.name = obj.name;
				}
				int reHandle = LuaObjectPool.singleton().NewGameObject(reObj);
				func.Call(reHandle);			
			}
			else
			{
				func.Call(ToLuaAccelerator.NULL);
			}
		}
		#endregion

		#region LoadMutiGameObject

		public static void LoadMutiGameObject(string[] paths,LuaFunction func,int instance){
			Nirvana.Scheduler.RunCoroutine(loadMutiObj(paths,false,(Object[] reObjs)=>{
				onMutiGameObjectLoaded(reObjs,func,instance);
			}));
		}
		public static void LoadMutiGameObjectFree(string[] paths,LuaFunction func,int instance){
			Nirvana.Scheduler.RunCoroutine(loadMutiObj(paths,true,(Object[] reObjs)=>{
				onMutiGameObjectLoaded(reObjs,func,instance);
			}));
		}
		/// <summary>
		/// Builds a handle array parallel to objs, so Lua index i matches paths[i], and failed
		/// slots hold ToLuaAccelerator.NULL.
		/// </summary>
		static void onMutiGameObjectLoaded(Object[] objs,LuaFunction func,int instance){
			int[] reHandles = new int[objs.Length];
			for(int i=0;i!=objs.Length;++i)
			{
				Object obj = objs[i];
				if(obj != null && obj is GameObject)
				{
					GameObject reObj = (obj as GameObject);
					if(instance.intToBool())
					{
						reObj = GameObject.Instantiate( reObj);
						reObj.name = obj.name;
					}
					int reHandle = LuaObjectPool.singleton().NewGameObject(reObj);
					reHandles[i]  = reHandle;
				}
				else
				{
					reHandles[i]  = ToLuaAccelerator.NULL;
				}
				
			}
			func.Call(reHandles);
		}
		#endregion
		#region loadmutiobj

		public static void LoadMutiObject(string[] paths,LuaFunction func)
		{
			Nirvana.Scheduler.RunCoroutine(loadMutiObj(paths,false,(Object[] reObjs)=>{
				func.Call(reObjs);
			}));
		}
		public static void LoadMutiObjectFree(string[] paths,LuaFunction func)
		{
			Nirvana.Scheduler.RunCoroutine(loadMutiObj(paths,true,(Object[] reObjs)=>{
				func.Call(reObjs);
			}));
		}
		/// <summary>
		/// Starts every load at once and counts the callbacks. Each result lands at its path's
		/// index, whatever order the loads finish in.
		/// </summary>
		static IEnumerator loadMutiObj(string[] paths,bool freeLoad,Action<Object[]> getObjs)
		{
			int needLoadCount = paths.Length;
			int curLoadCount = 0;
			Object[] reObjs = new Object[needLoadCount];
			for(int i  =0 ;i!=paths.Length;++i)
			{
				// Copies i so each callback writes its own slot; a lambda capturing the for-loop
				// variable would share one variable across all callbacks.
				int loadIndex = i;
				MonoSingleton<ResourceManager>.Singleton().LoadObject (paths[loadIndex], (Object obj)=>{
					reObjs[loadIndex ] = obj;
					curLoadCount++;
				},freeLoad);
			}
			// Polls once per frame until every callback has fired. An empty paths array finishes
			// on the first step with an empty result, and a load that never calls back keeps the
			// coroutine waiting.
			while(curLoadCount != needLoadCount)
			{
				yield return 0;
			}
			getObjs(reObjs);
		}
		#endregion

		#region loadsyncgameobject
		/// <summary>
		/// Synchronous counterpart of LoadGameObject. It returns the pool handle directly, or
		/// ToLuaAccelerator.NULL when nothing loads or the result is not a GameObject.
		/// </summary>
		public static int LoadGameObjectSync(string path ,int instance)
		{
			Object obj = MonoSingleton<ResourceManager>.Singleton().LoadObjectSync (path );
			if(obj == null || obj is GameObject == false){
				return ToLuaAccelerator.NULL;
			}
			GameObject gObj = obj as GameObject;
			if(instance.intToBool())
			{
				gObj = GameObject.Instantiate( gObj);
				gObj.name = obj.name;
			}
			return LuaObjectPool.singleton().NewGameObject(gObj);
		}
		#endregion

		public static Object LoadObjectSync(string path)
		{
			return MonoSingleton<ResourceManager>.Singleton().LoadObjectSync (path);
		}
		public static Object LoadObjectSyncByAssetBundleName(string bundleName ,string assetName )
		{
			return MonoSingleton<ResourceManager>.Singleton().LoadObjectSync (bundleName ,assetName );
		}
		public static void UnloadUnusedAssets()
		{
			ResourceManager.UnloadUnusedAssets ();
		}

	}  
}
