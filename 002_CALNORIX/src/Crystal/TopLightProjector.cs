/*
 * The overhead light: a projector placed above the tracked object that lights the ground around it
 * (range, intensity and fall-off power). Its settings are static so they may be set before the
 * projector is in the scene; the projector in the scene follows the tracked object each LateUpdate
 * while it is enabled and tracking.
 */
using UnityEngine;

namespace Crystal
{
    public class TopLightProjector : MonoBehaviour
    {
        private static bool enable = true;
        private static float range = 10f;
        private static float intensity = 1f;
        private static float power = 1f;
        private static GameObject tracking;

        [SerializeField]
        private float height = 10f;

        public static bool Enabled
        {
            get { return enable; }
        }

        public static float Range
        {
            get { return range; }
        }

        public static float Intensity
        {
            get { return intensity; }
        }

        public static float Power
        {
            get { return power; }
        }

        public static GameObject Tracking
        {
            get { return tracking; }
        }

        public static void SetEnable(bool value)
        {
            enable = value;
        }

        public static void SetRange(float value)
        {
            range = value;
        }

        public static void SetIntensity(float value)
        {
            intensity = value;
        }

        public static void SetPower(float value)
        {
            power = value;
        }

        public static void SetPosTracking(GameObject obj)
        {
            tracking = obj;
        }

        private static bool IsLit
        {
            get { return enable && tracking != null && tracking.activeInHierarchy; }
        }

        private void LateUpdate()
        {
            if (IsLit)
            {
                transform.position = tracking.transform.position + Vector3.up * height;
                transform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.forward);
            }
        }
    }
}
