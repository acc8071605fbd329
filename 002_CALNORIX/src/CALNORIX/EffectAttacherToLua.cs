/*
 * Gives Lua access to EffectAttacher components by integer handle, turning integer flags into
 * booleans with intToBool. Each method resolves its handles with GetCom and does nothing when a
 * handle yields no component, so a stale handle is silently ignored.
 */
using UnityEngine;
using WelveZo;

namespace CALNORIX
{
    public class EffectAttacherToLua : ComponentToLua<EffectAttacher>
    {
        /// <summary>
        /// Both handles must resolve to components, or nothing is merged. The data source is a
        /// second EffectAttacher, and filterSource and transfer are passed on as booleans.
        /// </summary>
        public static void CombineData(int attacherHandle, string key, int dataSourceHandle, int filterSource, int transfer)
        {
            EffectAttacher attacher1 = EffectAttacherToLua.GetCom(attacherHandle);
            EffectAttacher attacher2 = EffectAttacherToLua.GetCom(dataSourceHandle);
            if (attacher1 != null && attacher2 != null)
            {
                attacher1.CombineData(key, attacher2, filterSource.intToBool(), transfer.intToBool());
            }
        }
        public static void CleanData(int attacherHandle, string key)
        {
            EffectAttacher attacher = EffectAttacherToLua.GetCom(attacherHandle);
            if (attacher != null)
                attacher.CleanData(key);
        }
        public static void SetAllVisible(int attacherHandle, int visible)
        {
            EffectAttacher attacher = EffectAttacherToLua.GetCom(attacherHandle);
            if (attacher != null)
                attacher.SetAllVisible(visible.intToBool());
        }
        public static void SetVisible(int attacherHandle, string key, int visible)
        {
            EffectAttacher attacher = EffectAttacherToLua.GetCom(attacherHandle);
            if (attacher != null)
                attacher.SetVisible(key, visible.intToBool());
        }
    }
}
