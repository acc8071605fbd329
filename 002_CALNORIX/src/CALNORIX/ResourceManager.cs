/*
 * Loads asset bundles and scenes through AssetManager and throttles asynchronous object loads so
 * only a set number run at once. Normal and "free" loads have separate caps, and free loads also
 * wait while any normal load is in flight, so they run only in idle gaps. A load that exceeds
 * loadCancelTimeOut releases its slot and moves to a list that Update polls each frame, so its
 * callback still fires once the request completes. initialize must run first to fill the static
 * path fields and load the resident bundles synchronously.
 */
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Nirvana;
using WelveZo;
namespace CALNORIX
{
	public class ResourceManager : MonoSingleton<ResourceManager>
	{
    
		/// <summary>
		/// Holds a timed-out request and its callback until Update sees it finish. checkLoading
		/// returns true while the request is still loading; once it is done, it delivers the result
		/// and returns false so the node can be removed.
		/// </summary>
		class WaitLoadTimeOutObject
		{
			ResourceManager parent;
			WaitLoadObject request;
			Action<Object> callBack;
			internal WaitLoadTimeOutObject(ResourceManager parent, WaitLoadObject request, Action<Object> callBack)
			{
				this.parent = parent;
				this.request = request;
				this.callBack = callBack;
			}

			internal bool checkLoading()
			{
				if (false == request.keepWaiting)
				{
					parent.OnResLoadComplete(request, callBack);
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Caps for concurrent normal and free loads, where 0 disables the cap; loadCancelTimeOut
		/// is in seconds of real time, and 0 disables the timeout.
		/// </summary>
		[SerializeField]
    	private int normalLoadMaxCount = 6;
    
    	[SerializeField]
    	private int freeLoadMaxCount = 3;
    
    	[SerializeField]
    	private float loadCancelTimeOut = 60f;
    
    	public static string streamingAssetsPath;
    	public static string persistentDataPath;
    
    	private LinkedList<WaitLoadTimeOutObject> timoutWaitLoad = new LinkedList<WaitLoadTimeOutObject>();
    
    	AssetBundle[] residentBundles = null;
    
    	int m_NormalLoadingCount = 0;
    	int m_FreeLoadingCount = 0;
    
    	[SerializeField]
    	private string[] residentBundleNames = null;
    
    	/// <summary>
    	/// Sets both static paths with a trailing slash, loads each resident bundle synchronously
    	/// in order, then runs func; the bundles are kept in residentBundles.
    	/// </summary>
    	public void initialize(Action func)
    	{
    
    		streamingAssetsPath = UnityEngine.Application.streamingAssetsPath + "/";
    		persistentDataPath = UnityEngine.Application.persistentDataPath + "/";
    		if (null != residentBundleNames)
    		{
    			residentBundles = new AssetBundle[residentBundleNames.Length];
    		}
    
    		for (int i = 0; i != residentBundleNames.Length; ++i)
    		{
    			residentBundles[i] = AssetManager.LoadBundleSync(residentBundleNames[i]);
    
    		}
    
    		if (null != func)
    		{
    			func();
    		}
    
    	}
    
    	public static void LoadLevel(string sceneName, Action loadCom)
    	{
    		Scheduler.RunCoroutine(exeLoadScene(sceneName, loadCom));
    	}
    
    	/// <summary>
    	/// Scene bundles are named levels/&lt;lowercased scene&gt;, so "Main" loads bundle
    	/// "levels/main" with asset name "Main"; loadCom runs after the load finishes.
    	/// </summary>
    	static IEnumerator exeLoadScene(string sceneName, Action loadCom)
    	{
    		string assetBundle = Tools.formatString("levels/{0}", sceneName.ToLower());
    		string assetName = sceneName;
    		yield return AssetManager.LoadLevel(assetBundle, assetName, LoadSceneMode.Single, true);
    		if (null != loadCom)
    		{
    			loadCom();
    		}
    
    	}
    
    	public void LoadObject(string path, Action<Object> getObj, bool freeLoad = false)
    	{
    
    		AssetID assetID = pathToAssetID(path);
    		StartCoroutine(objQueueLoad(assetID.BundleName, assetID.AssetName, getObj, freeLoad));
    	}
    
    	public void LoadObject(AssetID assId, Action<Object> getObj, bool freeLoad = false)
    	{
    		StartCoroutine(objQueueLoad(assId.BundleName, assId.AssetName, getObj, freeLoad));
    	}
    
    	public Object LoadObjectSync(string bundleName, string assetName)
    	{
    		return AssetManager.LoadObjectSync(bundleName, assetName, typeof(Object));
    	}
    
    	public Object LoadObjectSync(AssetID assId)
    	{
    		return AssetManager.LoadObjectSync(assId, typeof(Object));
    	}
    
    	public Object LoadObjectSync(string path)
    	{
    
    		AssetID assetID = pathToAssetID(path);
    
    		return AssetManager.LoadObjectSync(assetID.BundleName, assetID.AssetName, typeof(Object));
    	}
    
    	static Dictionary<string, AssetID> s_AssetMap = new Dictionary<string, AssetID>();
    	/// <summary>
    	/// Caches the split per exact path string. The bundle name is the whole path lowercased,
    	/// and the asset name is the file name without extension: "UI/Login.prefab" gives bundle
    	/// "ui/login.prefab" and asset "Login". Paths that differ only in case get separate
    	/// entries.
    	/// </summary>
    	public static AssetID pathToAssetID(string path)
    	{
    		AssetID assID;
    		if ( false == s_AssetMap.TryGetValue(path, out assID) )
    		{
    			assID = new AssetID( pathToAssetBundleName(path), pathToAssetName(path) );
    			s_AssetMap.Add(path, assID);
    		}
    
    		return assID;
    	}
    
    	static string pathToAssetBundleName(string path)
    	{
    		return path.ToLower();
    	}
    
    	static string pathToAssetName(string path)
    	{
    		return Path.GetFileNameWithoutExtension(path);
    	}
    
    	/// <summary>
    	/// Waits for a slot first, then starts the request and counts it. No yield separates the
    	/// last slot check from the increment, and coroutines run on the main thread, so two
    	/// waiters cannot both take the same free slot.
    	/// </summary>
    	IEnumerator objQueueLoad(string assetBundleName, string assetName, Action<Object> getObj, bool freeLoad)
    	{
    		if (true == freeLoad)
    		{
    			// Free loads wait while any normal load runs or the free cap is reached; with one
    			// normal load in flight, a free load waits even if no free load is running.
    			while(m_NormalLoadingCount > 0 || (0 != freeLoadMaxCount && m_FreeLoadingCount >= freeLoadMaxCount ))
    			{
    				yield return 0;
    			}
    		}
    		else
    		{
    			while(0 != normalLoadMaxCount && m_NormalLoadingCount >= normalLoadMaxCount )
    			{
    				yield return 0;
    			}
    		}
    
    		WaitLoadObject req = AssetManager.LoadObject(assetBundleName, assetName, typeof(Object));
    
    
    		if (true == freeLoad)
    		{
    			m_FreeLoadingCount ++;
    		}
    		else
    		{
    			m_NormalLoadingCount ++;
    		}
    
    
    		bool timeOut = false;
    		float startTime = Time.realtimeSinceStartup;
    		// The timeout condition assigns timeOut, so it is true only when the loop was left
    		// because time ran out, not because the request finished.
    		while(req.keepWaiting == true)
    		{
    			if (0f != loadCancelTimeOut && (timeOut =  (Time.realtimeSinceStartup - startTime) > loadCancelTimeOut))
    			{
    				break;
    			}
    			else
    			{
    				yield return 0;
    			}
    		}
    
    		// The slot is released on timeout too, so a stuck request does not block the queue;
    		// its callback is handed to Update instead.
    		if (true == freeLoad)
    		{
    			m_FreeLoadingCount --;
    		}
    		else
    		{
    			m_NormalLoadingCount --; 
    		}
    
    		if (timeOut)
    		{
    			timoutWaitLoad.AddLast( new WaitLoadTimeOutObject(this, req, getObj ));
    
    		}
    		else
    		{
    			OnResLoadComplete(req, getObj);
    		}
    
    	}
    
    	/// <summary>
    	/// Walks the timed-out list once per frame. The next node is saved before the current one
    	/// is removed, because a removed node no longer links to its successor.
    	/// </summary>
    	void Update()
    	{
    		if (timoutWaitLoad.Count != 0)
    		{
    			LinkedListNode<WaitLoadTimeOutObject> curNode = timoutWaitLoad.First;
    			LinkedListNode<WaitLoadTimeOutObject> nextNode;
    
    			while (curNode != null)
    			{
    				nextNode = curNode.Next;
    				WaitLoadTimeOutObject wait = curNode.Value;
    				if (false == wait.checkLoading())
    				{
    					timoutWaitLoad.Remove(curNode);
    				}
    
    				curNode = nextNode;
    			}
    		}
    
    	}
    
    	/// <summary>
    	/// Passes whatever GetObject returns to callBack, when a callback was given.
    	/// </summary>
    	void OnResLoadComplete(WaitLoadObject request, Action<Object> callBack)
    	{
    
    		Object obj = null;
    		obj = request.GetObject();
    
    		if (null != callBack)
    		{
    			callBack(obj);
    		}
    
    	}

        LinkedList<WaitLoadObject> timeOutWaiLoad = new LinkedList<WaitLoadObject>();
    
    	protected override void OnDestroy()
    	{
    		residentBundles = null;
    		
    		base.OnDestroy();
    		Debug.Log("~ResourceManager was destroy!");
    	}
    
    	/// <summary>
    	/// Static wrapper around Resources.UnloadUnusedAssets; the returned operation is not
    	/// awaited.
    	/// </summary>
    	public static void UnloadUnusedAssets()
    	{
    		Resources.UnloadUnusedAssets();
    	}
	}

	/// <summary>
	/// Fixed runtime flags: editor mode, asset-bundle simulation and the full-resource check all
	/// report false.
	/// </summary>
	public class RunTimeDetails
	{
		public static bool IsEditor
		{
			get
			{
				return false;
			}
		}

		public static bool SimulateAssetBundle
		{
			get
			{
				return false;
			}
		}

		public static bool FullResPlayer()
		{
			return false;
		}
	}
}
