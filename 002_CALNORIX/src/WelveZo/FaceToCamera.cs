/*
 * Each frame, turns this object so one chosen local axis points opposite the camera's forward
 * direction. This keeps the object parallel to the view plane rather than aimed at the camera's
 * position. The camera is found by the "MainCamera" tag in Start, and it is looked up again
 * whenever the cached transform is missing.
 */
using UnityEngine;

namespace WelveZo
{
    public class FaceToCamera : MonoBehaviour
    {
        public enum Axis
        {
            X,
            Y,
            Z
        }

        Transform m_Tran;
        Transform m_CamTran;
        GameObject m_Camera;
        /// <summary>
        /// Unity's null check is also true for a destroyed transform, so losing the camera starts a
        /// fresh tag search on the next frame.
        /// </summary>
        Transform cameraTran
        {
            get
            {
                if (m_CamTran == null)
                {
                    this.m_Camera = GameObject.FindGameObjectWithTag("MainCamera");
                    if (this.m_Camera != null)
                    {
                        m_CamTran = m_Camera.transform;
                    }
                }
                return m_CamTran;
            }
        }
        public Axis axis = Axis.Z;

        void Start ()
        {
            this.m_Tran = this.transform;
            this.m_Camera = GameObject.FindGameObjectWithTag("MainCamera");
            if (this.m_Camera != null)
            {
                m_CamTran = m_Camera.transform;
            }
            
        }
        void Update ()
        {
            if (cameraTran != null)
            {
                if (axis == Axis.Z)
                {
                    m_Tran.forward = -m_CamTran.forward;
                }
                else if (axis == Axis.Y)
                {
                    m_Tran.up = -m_CamTran.forward;
                }
                else if (axis == Axis.X)
                {
                    m_Tran.right = -m_CamTran.forward;
                }
            }
        }
    }

}
