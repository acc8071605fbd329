/*
 * Calls into the current Android activity to open a photo picker, passing it an object name and a
 * function name.
 */
using UnityEngine;


namespace CALNORIX
{
    public class OpenFileAndroid
    {
        private AndroidJavaObject jo;
        private delegate void VoidFun();


        private VoidFun m_fun;


        public void Init()
        {
            // Fetched only once; SelectPhoto needs Init to have run first, because jo is set only
            // here.
            if (jo == null)
            {
                AndroidJavaClass clsUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = clsUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        public void SelectPhoto(string objName, string funName)
        {
            // An empty object name is logged and rejected, while null is passed on.
            if (objName == string.Empty)
            {
                Debug.LogError("传入的obj名字为空！");
                return;
            }
            jo.Call("SelecPhoto", objName, funName);
        }

    }
}
