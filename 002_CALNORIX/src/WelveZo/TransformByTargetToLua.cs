/*
 * Exposes the sync settings of a TransformByTarget component to Lua by handle. Flags cross the
 * boundary as ints. Setters read any nonzero value as true through intToBool, and getters return 1
 * or 0 through boolToInt. Precision and position offset pass through unchanged as a float and a
 * Vector3. SetTarget resolves a second handle through LuaObjectPool into the Transform to follow.
 */
using UnityEngine;

namespace WelveZo
{
    public class TransformByTargetToLua : ComponentToLua<TransformByTarget> {
        public static void SetSyncPosition(int comHadle,int syncPos) {
            TransformByTarget selfScript = GetCom(comHadle);
            // A syncPos of 0 turns position sync off; 1 or any other nonzero value turns it on.
            selfScript.SyncPosition = ToLuaAccelerator.intToBool(syncPos);
        }
        public static int GetSyncPosition(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            // Returns 1 when position sync is on and 0 when it is off.
            return ToLuaAccelerator.boolToInt(selfScript.SyncPosition);
        }
        public static void SetSyncPositionX(int comHadle, int syncPos) {
            TransformByTarget selfScript = GetCom(comHadle);
            selfScript.SyncPositionX = ToLuaAccelerator.intToBool(syncPos);
        }
        public static int GetSyncPositionX(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            return ToLuaAccelerator.boolToInt(selfScript.SyncPositionX);
        }
        public static void SetSyncPositionY(int comHadle, int syncPos) {
            TransformByTarget selfScript = GetCom(comHadle);
            selfScript.SyncPositionY = ToLuaAccelerator.intToBool(syncPos);
        }
        public static int GetSyncPositionY(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            return ToLuaAccelerator.boolToInt(selfScript.SyncPositionY);
        }

        public static void SetSyncPositionZ(int comHadle, int syncPos) {
            TransformByTarget selfScript = GetCom(comHadle);
            selfScript.SyncPositionZ = ToLuaAccelerator.intToBool(syncPos);
        }
        public static int GetSyncPositionZ(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            return ToLuaAccelerator.boolToInt(selfScript.SyncPositionZ);
        }

        /// <summary>
        /// The float is stored as given, with no range check here.
        /// </summary>
        public static void SetSyncPositionPrecision(int comHadle, float per) {
            TransformByTarget selfScript = GetCom(comHadle);
            selfScript.SyncPositionPrecision = per;
        }
        public static float GetSyncPositionPrecision(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            return selfScript.SyncPositionPrecision;
        }

        public static void SetSyncRotation(int comHadle, int syncRo) {
            TransformByTarget selfScript = GetCom(comHadle);
            selfScript.SyncRotation = ToLuaAccelerator.intToBool(syncRo);
        }
        public static int GetSyncRotation(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            return ToLuaAccelerator.boolToInt(selfScript.SyncRotation);
        }
        public static void SetSyncScale(int comHadle, int syncSc) {
            TransformByTarget selfScript = GetCom(comHadle);
            selfScript.SyncScale = ToLuaAccelerator.intToBool(syncSc);
        }
        public static int GetSyncScale(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            return ToLuaAccelerator.boolToInt(selfScript.SyncScale);
        }
        public static void SetTarget(int comHadle, int target) {
            TransformByTarget selfScript = GetCom(comHadle);
            // Handle 0 clears the target. Any other handle is looked up as a Transform in the
            // pool, and that result, null or not, becomes the target.
            if (target != ToLuaAccelerator.NULL) {
                Transform upTarget = LuaObjectPool.singleton().GetTransform(target);
                selfScript.SetTarget(upTarget);
            } else {
                selfScript.SetTarget(null);
            }
            
        }
        public static void SetPositionOffset(int comHadle,Vector3 offset) {
            TransformByTarget selfScript = GetCom(comHadle);
            selfScript.PositionOffset = offset;
        }
        /// <summary>
        /// This overload shares its name with the setter above but returns the current
        /// PositionOffset instead of setting it.
        /// </summary>
        public static Vector3 SetPositionOffset(int comHadle) {
            TransformByTarget selfScript = GetCom(comHadle);
            return selfScript.PositionOffset;
        }
    }
}
