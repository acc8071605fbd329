/*
 * Spins this object about one local axis at a steady rate, one full turn every during seconds, in
 * reverse when invert is set.
 */
using UnityEngine;

namespace WelveZo
{
    public class RoundRotation : MonoBehaviour
    {
        public enum Axis
        {
            X,
            Y,
            Z
        }

        Transform m_Tran;

        public bool invert = false;
        public float during = 3f;
        public Axis axis = Axis.Y;
        void Start()
        {
            this.m_Tran = this.transform;
        }
        void Update()
        {
            // Degrees this frame, independent of frame rate: with during 3 and a 0.02 s frame,
            // 0.02 / 3 * 360 = 2.4 degrees. during must be nonzero.
            float oneFrameRotate = Time.deltaTime / during * 360f;
            if (invert)
                oneFrameRotate = -oneFrameRotate;

            if (axis == Axis.Y)
            {
                this.m_Tran.Rotate(new Vector3(0f, oneFrameRotate, 0f));
            }
            else if (axis == Axis.X)
            {
                this.m_Tran.Rotate(new Vector3(oneFrameRotate, 0f, 0f));
            }
            else if (axis == Axis.Z)
            {
                this.m_Tran.Rotate(new Vector3(0f, 0f, oneFrameRotate));
            }
        }
    }
}
