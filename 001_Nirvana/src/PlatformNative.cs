using System;
using System.Runtime.InteropServices;
using UnityEngine;


namespace Nirvana
{
	public class PlatformNative
    {
        #region IOSNative

        [DllImport("__Internal")]
        private static extern String NirvanaIOS_GetAppName();

        #endregion

        #region Native

		public static String getProductName(){
			#if UNITY_IOS &&!UNITY_EDITOR
			return NirvanaIOS_GetAppName();
			#elif UNITY_ANDROID &&!UNITY_EDITOR
			try  
			{  
				using (AndroidJavaObject commonAO = new AndroidJavaObject("com.nirvana.nativeaccess.ApplicationNative"))
				    if (commonAO != null)  
			        {  
			        	return commonAO.CallStatic<String>("getProductName");  
			        }  
			        else  
			        {  
			        	return null;  
			        }  
			}  
			catch (Exception e)  
			{  
				Debug.LogError("-1 getProductName error " + e.ToString());
				return null;  
			} 
			#endif
			return null;
		} 



        #endregion
    }
}
