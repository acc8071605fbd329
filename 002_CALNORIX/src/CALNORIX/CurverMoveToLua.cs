using UnityEngine;
using LuaInterface;
using WelveZo;

namespace CALNORIX
{
    /// <summary>
    /// curvermove公共类
    /// </summary>
    public class CurverMoveToLua : ComponentToLua<CurverMove>
    {
        /// <summary>
        /// 设置目标。 和 回调（回调之后销毁自己）
        /// </summary>
        /// <param name="comHandl"></param>
        /// <param name="tobjhangle">目标点（）曲线不移动自己，移动其他对象</param>
        /// <param name="func"></param>
        public static void SetPos(int comHandl, int tobjhangle, LuaFunction func)
        {
            CurverMove curver = GetCom(comHandl);
            Transform t = null;
            if (tobjhangle != ToLuaAccelerator.NULL)
            {
                t = LuaObjectPool.singleton().GetTransform(tobjhangle);
            }
            curver.SetPos(t, func);
        }
        /// <summary>
        /// 设置播放时间
        /// </summary>
        /// <param name="comHandl"></param>
        /// <param name="time"></param>
        public static void SetTime(int comHandl, float time)
        {
            CurverMove curver = GetCom(comHandl);
            curver.time = time;
        }
        /// <summary>
        /// 设置随机去偏移
        /// </summary>
        /// <param name="comHandl"></param>
        /// <param name="randX"></param>
        public static void SetRandX(int comHandl, Vector2 randX)
        {
            CurverMove curver = GetCom(comHandl);
            curver.randX = randX;
        }
        /// <summary>
        /// 设置Y偏移随机
        /// </summary>
        /// <param name="comHandl"></param>
        /// <param name="randY"></param>
        public static void SetRandY(int comHandl, Vector2 randY)
        {
            CurverMove curver = GetCom(comHandl);
            curver.randY = randY;
        }
    }
}
