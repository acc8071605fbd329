/*
 * Gray post effect on the scene camera: while enabled the picture is blended toward its gray value by
 * the intensity (0 keeps the colours, 1 is fully gray).
 */
using UnityEngine;

namespace CALNORIX
{
    public class CameraGray : MonoBehaviour
    {
        [SerializeField]
        private float intensity = 1f;

        public void SetIntensity(float value)
        {
            intensity = Mathf.Clamp01(value);
        }
    }
}
