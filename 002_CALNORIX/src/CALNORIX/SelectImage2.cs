/*
 * Lets callers pick an image from the photo album or the camera through ImagePicker, and load or
 * save images as Texture2D. A pick request stores one static callback in m_fun. When ImagePicker
 * reports back, SavePath records both returned paths, hands the first path to that callback once
 * and then clears it. Only one request can be pending at a time, because a second request replaces
 * m_fun before the first result arrives.
 */
using UnityEngine;
using Nirvana;
using System.IO;

namespace CALNORIX
{
    /// <summary>
    /// 这个类用来读取手机的图片资源   Andriod IOS    PC
    /// 为了区别于SelectImage类（主要是增加了预览切割图片的窗口的实现与交互，改类控件依赖方式为使用已赋图片路径直接加载图片）
    /// 对外提供两个接口，返回图片路径和Texture2D（因为举报功能，需要将截图以图片的形式上传到指定服务器中，所以生成并保存了相关图片）
    /// </summary>
    public class SelectImage2
    {

        /// <summary>
        /// Both paths from the latest pick result are kept here and are overwritten on every
        /// SavePath call.
        /// </summary>
        private static string m_path1;  //返还图片路径1
        private static string m_path2;  //返还图片路径2

        //获取图片后返还的路径使用的类
        public delegate void StringFun(string path);

        public static StringFun m_fun;
        /// <summary>
        /// 跳到相册，选择完图片返还回图片路径，选择完成后输出到控制台
        /// </summary>
        /// <param name="pickSize"></param>
        /// <param name="scaleSize"></param>
        /// <param name="sf"></param>
        public static void SelectPhoto(int pickSize= 100,int scaleSize= 1, StringFun sf=null)
        {
            m_fun=sf;
            System.Action<string, string> callback = SavePath;
            ImagePicker.PickFromPhoto(pickSize, scaleSize, callback);
        }

        /// <summary>
        /// 跳转到相机，拍摄完成后返回图片路径，完成后输出到控制台
        /// </summary>
        /// <param name="pickSize"></param>
        /// <param name="scaleSize"></param>
        /// <param name="sf"></param>
        public static void SelectFromCamera(int pickSize= 100, int scaleSize= 1, StringFun sf = null)
        {
            m_fun=sf;
            System.Action<string, string> callback = SavePath;
            ImagePicker.PickFromCamera(pickSize, scaleSize, callback);
        }

        //保存路径
        private static void SavePath(string path1, string path2)
        {
            m_path1 = path1;
            m_path2 = path2;
            // m_fun is cleared after one call, so a later picker result with no new request does
            // not reach the old callback. A null callback simply skips this step.
            if(m_fun!=null)
            {
                //把路径返还回去
                m_fun(path1);
                m_fun=null;
            }

            Debug.LogError("图片路径：" + path1 + "  " + path2);
        }

        /// <summary>
        /// 将图片保存为Texture2D
        /// </summary>
        /// <param name="tex"></param>
        /// <param name="path"></param>
        public static void SaveTexture(Texture2D tex, string path)
        {
            // The target folder is created first so that writing into a new directory succeeds; an
            // existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            byte[] value = tex.EncodeToPNG();
            FileTool.WriteFile(value, path);
        }

        /// <summary>
        /// 获取照片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Texture2D GetTexture(string path, int width = 100, int height = 100)
        {
            if (!System.IO.File.Exists(path))
            {
                Debug.LogError("文件不存在1！：" + path);
                return null;
            }
            byte[] data = FileTool.ReadFile(path);

            // width and height only size the placeholder texture. LoadImage replaces that size
            // with the decoded image's own dimensions, so a 640x480 file yields a 640x480 texture
            // despite the 100x100 defaults.
            Texture2D tex = new Texture2D(width, height);
            tex.LoadImage(data);
            return tex;
        }

    }
}
