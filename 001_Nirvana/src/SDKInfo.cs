/*
 * Holds integer display flags and a zone id from the channel SDK. ChannelAgent keeps one shared
 * instance, which FillAndroidDataSource overwrites from a Java SdkInfo each time
 * ChannelAgent.GetSDKInfo is called, while CreateByJson builds a separate instance from JSON.
 */
namespace Nirvana {
	using UnityEngine;

	[SerializeField]
	public class SdkInfo
	{
		#region Field
	    [SerializeField]private int facebookShow;
		[SerializeField]private int morePayShow;
		[SerializeField]private int facebookEffectShow;
		[SerializeField]private int evalShow;
		[SerializeField]private string sdkInfoZoneId;
		/// <summary>
		/// Starts true, so IsReady reports true before any data is loaded; each
		/// FillAndroidDataSource replaces it with Java's value.
		/// </summary>
		[SerializeField]bool isSDKInfoReady = true;
		#endregion

		internal SdkInfo()
		{
		}

		internal static SdkInfo CreateByJson(string jsonData)
		{		
			return JsonUtility.FromJson<SdkInfo>(jsonData);
		}

		#region GetMethod

		public int FacebookShow
		{
			get { return facebookShow; }
		}

		public int MorePayShow
		{
			get { return morePayShow; }
		}

		public int FacebookEffectShow
		{
			get { return facebookEffectShow; }
		}

		public int EvalShow
		{
			get { return evalShow; }
		}

		public string ZoneId
		{
			get { return sdkInfoZoneId; }
		}

		public bool IsReady
		{
			get { return isSDKInfoReady; }
		}
		#endregion

		/// <summary>
		/// Calls the six Java getters in turn; if one JNI call throws, the fields before it are
		/// already updated and the later ones keep their old values.
		/// </summary>
		internal void FillAndroidDataSource(AndroidJavaObject javaSdkInfo)
		{
			facebookShow = javaSdkInfo.Call<int>("GetFacebookShow");
			morePayShow = javaSdkInfo.Call<int>("GetMorePayShow");
			facebookEffectShow = javaSdkInfo.Call<int>("GetFacebookEffectShow");
			evalShow = javaSdkInfo.Call<int>("GetEvalShow");
			sdkInfoZoneId = javaSdkInfo.Call<string>("GetSDKInfoZoneId");
			isSDKInfoReady = javaSdkInfo.Call<bool>("GetSDKInfoReady");
		}
	}
}
