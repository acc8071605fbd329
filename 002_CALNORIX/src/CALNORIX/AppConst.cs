/*
 * Holds build switches, paths and frame rate as constants, plus three mutable static fields for
 * the user id and server connection that stay empty or zero until assigned at run time.
 */
using UnityEngine;

namespace CALNORIX
{
    public class AppConst
    {
        /// <summary>
        /// These switches are const, so their branches are fixed when compiling and changing one
        /// needs a rebuild.
        /// </summary>
        public const bool UpdateMode = false;                   //更新模式-默认关闭 
        public const bool LuaByteMode = false;                  //Lua字节码模式-默认关闭 
        public const bool LuaBundleMode = false;                //Lua代码AssetBundle模式
        public const bool ResBundleMode = false;                //资源AssetBundle模式

        public const int TimerInterval = 1;
        public const int GameFrameRate = 40;                    //游戏帧频

        public const string LuaTempDir = "Lua/";                //临时目录

        public const string ExtName = ".unity3d";               //素材扩展名
        public const string WebUrl = "http://localhost/UpdateTest/"; //测试更新地址

        /// <summary>
        /// 用户ID
        /// </summary>
        public static string UserId = string.Empty;
        /// <summary>
        /// 服务器端口号
        /// </summary>
        public static int SocketPort = 0;
        /// <summary>
        /// 服务器IP地址
        /// </summary>
        public static string SocketAddress = string.Empty;
        /// <summary>
        /// Project-relative asset root, ending in a slash so asset names can be appended directly.
        /// </summary>
        public const string AssetDataBasePath = "Assets/CALNORIX/RunTimeRes/";
    }
}
