/*
 * Shows an optional logo image, then boots the game. It clears loaded assets, loads the local
 * asset bundle manifest and loads the start scene from a bundle. Awake swaps in the logo texture
 * first. Start hands the bootGame coroutine to Scheduler.RunCoroutine, and its steps follow one
 * another in order. SetNewInterfaceActive stores the inspector switch in PlayerPrefs and raises a
 * static flag that other code can read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Nirvana;

namespace CALNORIX
{
	public class GameBoot : MonoBehaviour 
    {
		/// <summary>
		/// 启动线
		/// </summary>
		[SerializeField]
		string bundleName = null;

		/// <summary>
		/// 启动玩家界面场景名字
		/// </summary>
		[SerializeField]
		string sceneName = null;

		/// <summary>
		/// 新界面开关
		/// </summary>
		[SerializeField]
		bool newInterfaceActive = false;

		private void Awake()
        {
            UITexture loadLogo =  GameObject.Find("UI Root/Camera/Texture").GetComponent<UITexture>();
            // 创建一个纹理，之后再根据图片加载内容
            Texture2D logoTexturePNG = new Texture2D(2, 2);
            // 判断logo文件是否存在游戏目录下
            if (StreamingAssets.Existed("NirvanaDeploy/agent/logo.png"))
            {
                print("NirvanaDeploy/agent/logo.png is existed");
                var bytes = StreamingAssets.ReadAllBytes("NirvanaDeploy/agent/logo.png");
                logoTexturePNG.LoadImage(bytes);
                loadLogo.mainTexture = logoTexturePNG;
            }
            else
            {
                print("NirvanaDeploy/agent/logo.png is not existed");
            }
        }

		private void Start ()
        {
			Scheduler.RunCoroutine(bootGame());

		}
	




		private IEnumerator bootGame()
        {		
			Application.backgroundLoadingPriority = ThreadPriority.High;

			// Earlier assets are released and shaders cleaned before any new manifest or bundle
			// data is loaded.
			yield return AssetManager.Dispose();
			ShaderHolder.Singleton().Clean();
	
			SetNewInterfaceActive(newInterfaceActive);

			yield return new WaitForEndOfFrame();


			yield return AssetManager.LoadLocalManifest("AssetBundle");

			AssetManager.LoadLocalBundleFileInfo();

			AssetManager.IgnoreHashCheck = true;

			WaitLoadLevel wait = AssetManager.LoadLevel(bundleName,sceneName);

			yield return wait;
			
			// Failure is only logged, and the coroutine ends either way.
			if(!string.IsNullOrEmpty(wait.Error))
            {
				Debug.LogError("Load Game Level Error!=>"+wait.Error);
			}
		}

		public static void SetNewInterfaceActive(bool active)
		{
			// Stored as 1 or 0 under the key "NewInterfaceActive".
			PlayerPrefs.SetInt("NewInterfaceActive", active ? 1 : 0);
			HasSetNewInterfaceFlag = true;
		}

		public static bool HasSetNewInterfaceFlag = false;
	}
}
