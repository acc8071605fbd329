/*
 * Camera controllers that SceneCameraDelegate drives from its LateUpdate, one at a time: follow a
 * role at an offset, or move to a target pose and report the end. destroy() ends a controller; it
 * then moves nothing more and calls no callback.
 */
using UnityEngine;

namespace CALNORIX
{
    public abstract class CameraControlBase
    {
        public abstract void update();

        public virtual void destroy()
        {
        }
    }

    /// <summary>
    /// Keeps the camera at target + offset with a fixed rotation. With initLerp the camera first
    /// glides from where it is; otherwise it is placed at once at targetPos + offset.
    /// </summary>
    public class FollowRoleCamera : CameraControlBase
    {
        private const float LerpSpeed = 5f;

        private Transform m_Cam;
        private Transform m_Target;
        private Vector3 m_Offset;
        private bool m_Lerping;

        public FollowRoleCamera(Transform cam, Transform target, Vector3 targetPos, Vector3 offset, Vector3 rotate, bool initLerp)
        {
            m_Cam = cam;
            m_Target = target;
            m_Offset = offset;
            m_Lerping = initLerp;
            if (m_Cam == null)
            {
                return;
            }
            m_Cam.rotation = Quaternion.Euler(rotate);
            if (!initLerp)
            {
                m_Cam.position = targetPos + offset;
            }
        }

        public Vector3 offset
        {
            get { return m_Offset; }
        }

        public override void update()
        {
            if (m_Cam == null || m_Target == null)
            {
                return;
            }
            Vector3 wanted = m_Target.position + m_Offset;
            if (m_Lerping)
            {
                Vector3 pos = Vector3.Lerp(m_Cam.position, wanted, LerpSpeed * Time.deltaTime);
                // The glide ends once the camera is within a hundredth of a unit.
                if ((pos - wanted).sqrMagnitude < 0.0001f)
                {
                    m_Lerping = false;
                    pos = wanted;
                }
                m_Cam.position = pos;
            }
            else
            {
                m_Cam.position = wanted;
            }
        }

        public override void destroy()
        {
            m_Cam = null;
            m_Target = null;
        }
    }

    /// <summary>
    /// Moves the camera root to a position and rotation over time, then calls onMoveEnd once.
    /// </summary>
    public class ToTargetCamera : CameraControlBase
    {
        public enum MoveType
        {
            Immediately,
            Linear,
            Smooth,
        }

        private Transform m_Root;
        private Vector3 m_StartPos;
        private Quaternion m_StartRot;
        private Vector3 m_Pos;
        private Quaternion m_Rot;
        private WelveZo.NoneParamCallBack m_OnMoveEnd;
        private MoveType m_Type;
        private float m_Time;
        private float m_Elapsed;

        public ToTargetCamera(Transform root, Vector3 pos, Quaternion ro, WelveZo.NoneParamCallBack onMoveEnd, MoveType type, float time)
        {
            m_Root = root;
            m_Pos = pos;
            m_Rot = ro;
            m_OnMoveEnd = onMoveEnd;
            m_Type = type;
            m_Time = time;
            if (m_Root != null)
            {
                m_StartPos = m_Root.position;
                m_StartRot = m_Root.rotation;
            }
        }

        public override void update()
        {
            if (m_OnMoveEnd == null && m_Root == null)
            {
                return;
            }
            m_Elapsed += Time.deltaTime;
            float t = (m_Type == MoveType.Immediately || m_Time <= 0f) ? 1f : Mathf.Clamp01(m_Elapsed / m_Time);
            if (m_Type == MoveType.Smooth)
            {
                t = t * t * (3f - 2f * t);
            }
            if (m_Root != null)
            {
                m_Root.position = Vector3.Lerp(m_StartPos, m_Pos, t);
                m_Root.rotation = Quaternion.Slerp(m_StartRot, m_Rot, t);
            }
            if (t >= 1f)
            {
                m_Root = null;
                var end = m_OnMoveEnd;
                m_OnMoveEnd = null;
                if (end != null)
                {
                    end();
                }
            }
        }

        public override void destroy()
        {
            m_Root = null;
            m_OnMoveEnd = null;
        }
    }
}
