/*
 * Resizes a UITexture so it covers the screen while keeping its aspect ratio. Update retries
 * Refresh each frame until a parent UICamera exists. setBg then sizes the texture once, and is_set
 * stops any further work.
 */
using UnityEngine;

namespace CALNORIX
{
	[RequireComponent(typeof(UITexture))]
	/*
	 * 用于适配背景图片
	 * */
	public class FullTextureAdaptation : MonoBehaviour
	{
		/*
		 * is_set
		 * */
		bool is_set = false;

		/*
		 * widht
		 * */
		[SerializeField]
		float width = 0;
		/*
		 * height
		 * */
		[SerializeField]
		float height = 0;

		void Start()
		{
			internalExecute ();
		}
		/*
		 * SetBg
		 * 通过让背景图大于屏幕达到全屏的效果，图片的宽按屏幕的宽的比例大小，高也是一样
		 * 这边的屏幕大小是用uicamera的orthographicSize*Screen.width表示的
		 * */
		void setBg(Camera uiCam)
		{

			UITexture uiTexture = GetComponent<UITexture> ();
			float contentWidth = 0;
			float contentHeight = 0;

			// The serialized width and height replace the texture's own size only when both are
			// nonzero.
			if(width != 0 && height != 0)
			{
				contentWidth = width;
				contentHeight = height;
			}
			else
			{
				contentWidth = uiTexture.width;
				contentHeight = uiTexture.height;
			}

			float contentRatio = contentHeight / contentWidth;

			float screenRatio = Screen.height / (float)Screen.width;

			// 屏幕更高，按屏幕的高重置页面
			bool adjustHeight = screenRatio > contentRatio;

			float cameraSize = uiCam.orthographicSize;

			// 获取当前世界宽高
			float realWidth = Screen.width  * cameraSize;
			float realHeight = Screen.height *  cameraSize;

			float scaleReduction = 1;
			Transform tempTran = this.transform;
			// Multiplies the x scales of the ancestors below the UIRoot, so dividing by the
			// product cancels their scaling in the final size.
			while (tempTran != null && tempTran.GetComponent<UIRoot> () == null)
			{
				if (tempTran.localScale.x != 1)
				{
					scaleReduction *= tempTran.localScale.x;
				}
				tempTran = tempTran.parent;
			}
			float ratio = adjustHeight ? realHeight / contentHeight /scaleReduction: realWidth / contentWidth/scaleReduction;

			uiTexture.width = (int)Mathf.Ceil (contentWidth * ratio);
			uiTexture.height = (int)Mathf.Ceil (contentHeight * ratio);

			is_set = true;
		
		}

		void Update()
		{
			internalExecute ();
		}

		void internalExecute()
		{
			if (is_set)
			{
				return;
			}
			is_set = Refresh ();
			
		}

		public bool Refresh(){

			UICamera uiCam = this.GetComponentInParent<UICamera>();

			// Returns false while no camera is found, so internalExecute keeps retrying.
			if(uiCam != null && uiCam.cachedCamera != null)
			{
				setBg(uiCam.cachedCamera);
				return true;
			}
			return false;
		}

		void OnDestroy()
		{
		}

	}
}
