/*
 * Sets the eulerAngles field of the TransformLocker found by the handle to the Vector3 that Lua
 * passes.
 */
using UnityEngine;

namespace WelveZo
{
    public class TransformLockerToLua : ComponentToLua<TransformLocker> {
        public static void SetEulerAngles(int comHadle, Vector3 vet3) {
            TransformLocker selfScript = GetCom(comHadle);
            selfScript.eulerAngles = vet3;
        }
    }
}
