/*
 * Lets Lua change the parts of a RoleCombine character model through integer handles. Each method
 * turns the combine handle into its RoleCombine with the inherited GetCom, and any part handle
 * into a GameObject through LuaObjectPool. Wing and rider go through Attach, while weapon goes
 * through CombineSkinnedMesh, each under a fixed slot key. A part handle equal to
 * ToLuaAccelerator.NULL (0) means no part, and null is passed on in its place.
 */
using UnityEngine;

namespace WelveZo
{
    public class RoleCombineToLua : ComponentToLua<RoleCombine> {

        /// <summary>
        /// Slot keys: wing and ride are used with Attach, and weapon is used with
        /// CombineSkinnedMesh.
        /// </summary>
        public static readonly string s_KeyWing = "wing";
        public static readonly string s_KeyRide = "ride";
        public static readonly string s_KeyWeapon = "weapon";

        public RoleCombineToLua():base() {
        }

        //对外接口
        public static void ChangeBody(int sBodyHandle,int tBodyHandle) {
            RoleCombine sCom = GetCom(sBodyHandle);
            RoleCombine tCom = GetCom(tBodyHandle);

            // The target body's Transfer is given the source body, so the order of the two handles
            // matters.
            tCom.Transfer(sCom);
        }

        public static void ChangeWing(int combine,int wing) {
            RoleCombine rc= GetCom(combine);

            if (wing == ToLuaAccelerator.NULL) {
                rc.Attach(s_KeyWing, null);
                return;
            }

            GameObject wingObj = LuaObjectPool.singleton().GetGameObject(wing);
            // If a nonzero handle resolves to null in the pool, the method returns early and the
            // current wing stays attached instead of being cleared.
            if (wingObj == null) return;
            rc.Attach(s_KeyWing, wingObj);
        }

        public static void ChangeWeapon(int combine, int weapon) {
            RoleCombine rc = GetCom(combine);

            if (weapon == ToLuaAccelerator.NULL) {
                rc.CombineSkinnedMesh(s_KeyWeapon, null);
                return;
            }

            GameObject weaponObj = LuaObjectPool.singleton().GetGameObject(weapon);
            if (weaponObj == null) return;
            rc.CombineSkinnedMesh(s_KeyWeapon, weaponObj);
        }


        public static void ChangeRider(int combine,int rider) {
            // There is no NULL check here: whatever the pool returns for rider, null included, is
            // attached under the ride key.
            Attach(combine, s_KeyRide, rider);
        }


        public static void Attach(int combine,string key,int combinObjHandle) {
            RoleCombine rc = GetCom(combine);
            GameObject combinObj = LuaObjectPool.singleton().GetGameObject(combinObjHandle);
            rc.Attach(key, combinObj);
        }

        public static void CombineSkinnedMesh(int combine, string key, int combineSkinObj) {
            RoleCombine rc = GetCom(combine);

            if (combineSkinObj == ToLuaAccelerator.NULL) {
                rc.CombineSkinnedMesh(key, null);
                return;
            }

            // Unlike ChangeWeapon, a nonzero handle that the pool resolves to null is still passed
            // on to CombineSkinnedMesh.
            GameObject obj = LuaObjectPool.singleton().GetGameObject(combineSkinObj);

            rc.CombineSkinnedMesh(key, obj);
        }

        public static void Clear(int combine) {
            RoleCombine rc = GetCom(combine);
            if (rc != null) {
                rc.Clear();
            }
        }
    }
}
