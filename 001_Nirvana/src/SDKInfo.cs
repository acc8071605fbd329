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

		internal void FillAndroidDataSource(AndroidJavaObject javaUserInfo)
		{
			facebookShow = javaUserInfo.Call<int>("GetFacebookShow");
			morePayShow = javaUserInfo.Call<int>("GetMorePayShow");
			facebookEffectShow = javaUserInfo.Call<int>("GetFacebookEffectShow");
			evalShow = javaUserInfo.Call<int>("GetEvalShow");
			sdkInfoZoneId = javaUserInfo.Call<string>("GetSDKInfoZoneId");
			isSDKInfoReady = javaUserInfo.Call<bool>("GetSDKInfoReady");
		}
	}
}
