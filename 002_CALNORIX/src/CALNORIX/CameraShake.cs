/*
 * Shakes the camera it sits on: for the given time each LateUpdate moves it by a random offset of up
 * to the intensity around where it would be, then puts it back. Whatever else moves the camera in
 * the meantime becomes the new place it shakes around.
 */
using UnityEngine;

namespace CALNORIX
{
    public class CameraShake : MonoBehaviour
    {
        private float m_Remain;
        private float m_Intensity;
        private Vector3 m_Offset;
        private Vector3 m_Placed;

        public static CameraShake Get(GameObject go)
        {
            var shake = go.GetComponent<CameraShake>();
            if (shake == null)
            {
                shake = go.AddComponent<CameraShake>();
            }
            return shake;
        }

        public void Shake(float time, float intensity)
        {
            m_Remain = time;
            m_Intensity = intensity;
        }

        private void LateUpdate()
        {
            Vector3 basePos = transform.localPosition;
            if (basePos == m_Placed)
            {
                basePos -= m_Offset;
            }
            m_Offset = Vector3.zero;
            if (m_Remain > 0f)
            {
                m_Remain -= Time.deltaTime;
                if (m_Remain > 0f)
                {
                    m_Offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * m_Intensity;
                }
            }
            transform.localPosition = basePos + m_Offset;
            m_Placed = transform.localPosition;
        }

        private void OnDisable()
        {
            if (transform.localPosition == m_Placed)
            {
                transform.localPosition -= m_Offset;
            }
            m_Offset = Vector3.zero;
            m_Remain = 0f;
        }
    }
}
