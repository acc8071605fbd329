/*
 * Static helpers that run a UnityWebRequest in a coroutine started through Scheduler.RunCoroutine:
 * a PUT upload of bytes or a file, a GET download that can also save to disk, and a multipart POST
 * of one text field. Each coroutine waits for the request and treats a transport error or a status
 * of 400 or more as failure. It then calls the matching optional callback and disposes the
 * request.
 */
using Crystal;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Nirvana;

namespace CALNORIX
{
    public class WWWTool
    {
        public delegate void VoidFun();

        public delegate void VoidFunByte(byte[] data);

        #region 上传数据

        /// <summary>
        /// 上传数据
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="data">上传数据</param>
        /// <param name="fun">成功回调</param>
        /// <param name="failFun">失败回调</param>
        public static void StartUpLoad(string url, byte[] data, VoidFun fun = null, VoidFun failFun = null)
        {
            // Null data (including a file that FileTool.ReadFile could not return) only logs.
            // Neither callback is called and no request is sent.
            if(data == null)
            {
                Debug.LogError("上传数据为空：");
                return;
            }

            Scheduler.RunCoroutine(UpLoad(url, data, fun, failFun));
        }

        /// <summary>
        /// 上传数据
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="path">上传文件路径</param>
        /// <param name="fun">成功回调</param>
        /// <param name="failFun">失败回调</param>
        public static void StartUpLoad(string url, string path, VoidFun fun = null, VoidFun failFun = null)
        {
            // Reads the whole file into memory first, then reuses the byte-array overload and its
            // null check.
            byte[] data = FileTool.ReadFile(path);
            StartUpLoad(url, data, fun, failFun);
        }

        static IEnumerator UpLoad(string url, byte[] data, VoidFun fun, VoidFun failFun)
        {
            UnityWebRequest www = UnityWebRequest.Put(url, data);
            yield return www.Send();

            // A reply with status 400 or more counts as failure even when the transport itself
            // succeeded.
            if (www.isError || www.responseCode >= 400)
            {
                Debug.LogError(www.error);
                if (failFun != null)
                {
                    failFun();
                }
            }
            else
            {
                if (fun != null)
                {
                    fun();
                }
            }
            www.Dispose();
        }

        #endregion

        #region 下载数据

        /// <summary>
        /// 下载数据
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="savePath">下载保存路径(非必须)</param>
        /// <param name="fun">成功回调</param>
        /// <param name="failFun">失败回调</param>
        public static void StartDownLoad(string url, string savePath = null, VoidFunByte fun = null, VoidFun failFun = null)
        {
            Scheduler.RunCoroutine(DownLoad(url, savePath, fun, failFun));
        }

        static IEnumerator DownLoad(string url, string savePath, VoidFunByte fun = null, VoidFun failFun = null)
        {
            UnityWebRequest www = UnityWebRequest.Get(url);
            yield return www.Send();

            if (www.isError || www.responseCode >= 400)
            {
                Debug.LogError(www.error);
                if (failFun != null)
                {
                    failFun();
                }
            }
            else
            {
                byte[] data = www.downloadHandler.data;
                // Saves only when data exists and savePath is neither null nor empty. The callback
                // still gets the bytes either way.
                if (data != null && savePath != null && savePath != string.Empty)
                {
                    FileTool.WriteFile(data, savePath);
                }
                if (fun != null)
                {
                    fun(data);
                }
            }
            www.Dispose();
        }

        #endregion


        #region 到服务器发POST表单
        public static void StartSendForm(string url, string formStr, VoidFun fun = null, VoidFun failFun = null)
        {
            Scheduler.RunCoroutine(SendForm(url, formStr, fun, failFun));
        }

        static IEnumerator SendForm(string url, string formStr, VoidFun fun = null, VoidFun failFun = null)
        {
            List<IMultipartFormSection> formData = new List<IMultipartFormSection>();
            // The whole string is sent as one multipart section with no field name of its own.
            formData.Add(new MultipartFormDataSection(formStr));

            UnityWebRequest www = UnityWebRequest.Post(url, formData);
            yield return www.Send();

            if (www.isError || www.responseCode >= 400)
            {
                // This path logs the error at normal level, while the upload and download paths
                // log it as an error.
                Debug.Log(www.error);
                if (failFun != null)
                    failFun();
            }
            else
            {
                if (fun != null)
                    fun();
            }
            www.Dispose();
        }
        #endregion
    }
}
