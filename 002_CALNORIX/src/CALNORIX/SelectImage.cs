using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;
using Nirvana;

namespace CALNORIX
{
    /// <summary>
    /// 这个类用来读取手机的图片资源   Andriod IOS    PC
    /// </summary>
    public class SelectImage : MonoBehaviour
    {
        /// <summary>
        /// 图片的转化后的数据 必须是2的N次幂
        /// </summary>
        private static int img_size = 100;

        private static int cut_X = 100;

        private static int cut_Y = 100;

        /// <summary>
        /// 照相机纹理
        /// </summary>
        public WebCamTexture cameraTexture;

        /// <summary>
        /// 照相机名子
        /// </summary>
        public string cameraName = string.Empty;

        public static Texture2D img_tex;

        private static string cur_path = string.Empty;

        /// <summary>
        /// 打开后的回调方法
        /// </summary>
        public delegate void OpenCallBack_fun();

        //回调方法
        private static OpenCallBack_fun m_callbackfun;

        /// <summary>
        /// 加载指定路径的图片并将纹理赋值给UITexture
        /// </summary>
        /// <param name="path">图片路径</param>
        /// <param name="tex">显示的UITexture</param>
        /// <returns></returns>
        public static bool SetTextureByPath(string path, UITexture tex)
        {
            //如果缓存中存在相同的纹理 则加载缓存
            if (cur_path == path && img_tex != null)
            {
                tex.mainTexture = img_tex;
                return true;
            }

            if (!File.Exists(path))
            {
                return false;
            }

            img_tex = null;
            ReadFile(path);

            if (img_tex != null)
            {
                img_tex = CutTexture(img_tex);
                tex.mainTexture = img_tex;
                return true;
            }

            return false;
        }

        //启动摄像头获取图片
        public static void StartOpenCamera(OpenCallBack_fun fun = null)
        {
            img_tex = null;
            m_callbackfun = fun;

            System.Action<string, string> callback = OpenEnd;

            ImagePicker.PickFromCamera(img_size, 1, callback);
        }

        /// <summary>
        /// 设置Textuers
        /// </summary>
        /// <param name="tex"></param>
        public static void SetTexture(UITexture tex)
        {
            if (img_tex == null)
            {
                UnityEngine.Debug.LogError("图片数据为空！");
                return;
            }
            tex.mainTexture = img_tex;
        }


        /// <summary>
        /// 这个方法是用来裁剪图片   前提是图片已经通过read方法取到了
        /// </summary>
        public static void CutTexture()
        {
            if (img_tex == null)
            {
                UnityEngine.Debug.LogError("图片数据为空！");
                return;
            }
            img_tex = CutTexture(img_tex);
        }

        /// <summary>
        /// 2016-9-13弃用该方法
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator OpenCamera()
        {
            yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
            if (Application.HasUserAuthorization(UserAuthorization.WebCam))
            {
                WebCamDevice[] devices = WebCamTexture.devices;
                if (devices.Length > 0)
                {
                    cameraName = devices[0].name;
                    cameraTexture = new WebCamTexture(cameraName, Screen.width / 2, Screen.height / 2, 15);
                    cameraTexture.Play();
                }
                else
                {
                    UnityEngine.Debug.LogError("没有摄像头！");
                }
            }
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="path">图片路径</param>
        static void ReadFile(string path)
        {
            byte[] value;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    value = new byte[fs.Length];
                    br.Read(value, 0, (int)fs.Length);
                }
            }

            if (value != null)
            {
                img_tex = new Texture2D(cut_X, cut_Y);
                img_tex.LoadImage(value);
                img_tex = ScaleTexture(img_tex, cut_X, cut_Y);

                if (m_callbackfun != null)
                {
                    m_callbackfun();
                    m_callbackfun = null;
                }

                cur_path = path;
            }
        }

        /// <summary>
        /// 保存图片文件PNG格式
        /// </summary>
        /// <param name="filepath">保存路径</param>
        public static void SaveFile(string filepath)
        {
            if (img_tex == null)
            {
                UnityEngine.Debug.LogError("没有图片数据！");
                return;
            }
            if (filepath == null)
            {
                UnityEngine.Debug.LogError("路径不能为空！");
                return;
            }
            byte[] value = img_tex.EncodeToPNG();

            using (FileStream fs = new FileStream(filepath, FileMode.Create))
            {
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    bw.Write(value, 0, value.Length);
                }
            }
        }

        /// <summary>
        /// 裁剪纹理
        /// </summary>
        /// <param name="source">输入图片源</param>
        /// <returns></returns>
        public static Texture2D CutTexture(Texture2D source)
        {
            Texture2D nTex = new Texture2D(source.width, source.height, TextureFormat.RGBA32, false);
            var oneW = 1f / nTex.width;
            var oneH = 1f / nTex.height;
            for (int i = 0; i < nTex.height; i++)
            {
                for (int j = 0; j < nTex.width; j++)
                {
                    var x = oneW * (j + 1);
                    var y = oneH * (i + 1);
                    var color = source.GetPixelBilinear(x, y);
                    if ((x - 0.5f) * (x - 0.5f) + (y - 0.5f) * (y - 0.5f) > 0.24f)
                    {
                        color.a = 0f;
                    }
                    nTex.SetPixel(j, i, color);
                }
            }
            nTex.Apply();
            return nTex;
        }

        /// <summary>
        /// 缩放纹理
        /// </summary>
        /// <param name="source">输入图片源</param>
        /// <param name="targetWidth">缩放的宽度</param>
        /// <param name="targetHeight">缩放的高度</param>
        /// <returns></returns>
        public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);

            for (int j = 0; j < result.height; ++j)
            {
                for (int i = 0; i < result.width; ++i)
                {

                    UnityEngine.Color newColor = source.GetPixelBilinear((float)i / (float)result.width, (float)j / (float)result.height);
                    result.SetPixel(i, j, newColor);

                }
            }

            result.Apply();

            return result;
        }

        //这个方法仅限于安卓平台
        void AndroidSaveHeadImageOver(string path)
        {
            UnityEngine.Debug.LogError("开始加载图片");
            ReadFile(path);
        }

        //打开windows窗体（Shell依赖库）
        void OpenWindows()
        {

            OpenFileName ofn = new OpenFileName();

            ofn.structSize = Marshal.SizeOf(ofn);

            ofn.filter = "All File\0*.*\0\0";

            ofn.file = new string(new char[256]);

            ofn.maxFile = ofn.file.Length;

            ofn.fileTitle = new string(new char[64]);

            ofn.maxFileTitle = ofn.fileTitle.Length;
            //获取路径 
            string path = Application.streamingAssetsPath;

            path = path.Replace('/', '\\');
            //默认路径 
            ofn.initialDir = path;

            ofn.title = "Open Project";

            ofn.defExt = "JPG";
            //OFN_EXPLORER|OFN_FILEMUSTEXIST|OFN_PATHMUSTEXIST| OFN_ALLOWMULTISELECT|OFN_NOCHANGEDIR，下面三个参数是来判断点击选择第三个的时候来更改默认目录 每点击一次就会改变一次 导致动态库3不执行
            // 如果不设置此参数  可以拉开之后 点击上一级  目录会动态的改变  就会导致动态库3不能执行  所以在创建的时候设置一个固定目录不能改变
            //窗口类型：
            /*
             OFN_ALLOWMULTISELECT ： Allows the user to select multiple files in the File Name list box. The 
             end-user need only hold down the CTRL key to select multiple files. The file name returned to the application is the fully-qualified path. If this flag is set, you should use a buffer of at least 2048 bytes for the lpstrFile buffer.
             OFN_CREATEPROMPT: If the user specifies a file that does not exist, this flag causes the 
             dialog box to prompt the user for permission to create the file.
             OFN_EXPLORER: Indicates that any customizations made to the Open or Save As common 
             dialog box use the Explorer-style customization methods described in Common Dialog Boxes.
             OFN_EXTENSIONDIFFERENT : Indicates that the return filename extension differs from the 
             default extension, if specified. This may occur if the default extension is "doc" and the user
             types "project1.now" as the file name. Upon exit from the dialog box, this flag is set if the 
             returned file name extension is ".now" but the default extension was "doc".
             */
            /*
             OFN_FILEMUSTEXIST： Indicates the returned file name must be the name of an existing file.
                 
            OFN_PATHMUSTEXIST：Specifies that the user can type only names of existing paths in the File Name 
             entry field. If this flag is specified and the user enters an invalid name, the dialog box 
             procedure posts the WM_COMMAND message with IDOK in the low word of wParam when the user 
             chooses the OK button. Then the dialog box remains open so that the user can type a different file name.
             */
            ofn.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;

            if (WindowDll.GetOpenFileName(ofn))
            {
                UnityEngine.Debug.LogError("打开文件路径名字: " + ofn.file);

                //打开图片
                ReadFile(ofn.file);
            }

        }

        /// <summary>
        /// 跳到相册，选择图片后返回图片路径。
        /// </summary>
        /// <param name="fun"></param>
        public static void Open(OpenCallBack_fun fun = null)
        {
            img_tex = null;
            m_callbackfun = fun;

            System.Action<string, string> callback = OpenEnd;
            //成功选择图片之后有两个路径，path1代表经过缩放的图片路径，path2表示原始图片路径
            ImagePicker.PickFromPhoto(img_size, 1, callback);
        }

        /// <summary>
        /// 选择图片结束
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        static private void OpenEnd(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1))
            {
                return;
            }
            ReadFile(path1);
        }
    }
}
