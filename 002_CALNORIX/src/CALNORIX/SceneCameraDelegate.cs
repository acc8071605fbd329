/*
 * Scene-wide singleton that owns the main camera and hands its movement to at most one camera
 * controller at a time. followRole and toTarget first stop the current controller. They then
 * resolve the camera and the transform to move, which is the camera's parent if it has one, else
 * the camera itself. They install a FollowRoleCamera or ToTargetCamera, and LateUpdate steps that
 * controller every frame. Shake, gray-effect and culling-mask calls are forwarded to components on
 * the camera.
 */
using UnityEngine;

namespace CALNORIX
{
    /// <summary>
    /// 所有场景使用的摄像机接口
    /// </summary>
    public class SceneCameraDelegate : MonoSingleton<SceneCameraDelegate> {
        public static readonly int s_Fov = 40;

        private Transform m_Root;
        [SerializeField]
        private Camera m_Cam;
        private Transform m_CameraTran;
        private CameraControlBase m_Controler;
        [SerializeField]
        private CameraShake m_Shake;

        [SerializeField]
        private CameraGray m_gray;

        public void setMask(int mask) {
            m_Cam.cullingMask = mask;
        }

        /// <summary>
        /// 跟随某个角色
        /// </summary>
        /// <param name="target"></param>
        /// <param name="offset"></param>
        /// <param name="rorate"></param>
        public void followRole(Transform target, Vector3 offset, Vector3 rorate, bool initLerp)
        {
            // When the camera has a parent, the parent is the transform moved, and the camera
            // keeps its local placement under it.
            Transform camTrans = getMainCamera();
            if (camTrans.parent != null)
            {
                camTrans = camTrans.parent;
            }
            stop();
            m_Controler = new FollowRoleCamera(camTrans, target, target.position, offset, rorate, initLerp);
        }

        
        private void Start()
        {
            // A serialized camera takes priority; Camera.main is only a fallback, and a
            // CameraShake is obtained through CameraShake.Get only when none was assigned.
            if (m_Cam == null)
            {
                m_Cam = Camera.main;
            }
            if(m_Cam != null && m_Shake == null) {
                m_Shake = CameraShake.Get(m_Cam.gameObject);
            }
        }

        /// <summary>
        /// 取得主相机
        /// </summary>
        /// <returns></returns>
        Transform getMainCamera()
        {
            // Besides returning the camera, this refreshes m_CameraTran and m_Root, which
            // cameraTran, cameraAngle and toTarget rely on. Until it runs, those fields stay null.
            // It logs and returns null when no camera exists.
            if (m_Cam == null)
            {
                m_Cam = Camera.main;
            }
            if (m_Cam != null)
            {
                m_CameraTran = m_Cam.transform;
                m_Root = m_CameraTran.parent != null ? m_CameraTran.parent : m_CameraTran;
                return m_Cam.transform;
            }
            Debug.LogError("SceneCameraDelegate error!!can't get main camera!!!");
            return null;
        }

        /// <summary>
        /// 获取跟随相机的offset
        /// </summary>
        /// <returns></returns>
        public Vector3 getFollowCameraOffset()
        {
            // Only a FollowRoleCamera has an offset; with no controller or with a ToTargetCamera
            // the result is Vector3.zero.
            if (m_Controler == null)
            {
                return Vector3.zero;
            }
            if (m_Controler is FollowRoleCamera)
            {
                return ((FollowRoleCamera)m_Controler).offset;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// 运动到某个目标点.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="ro"></param>
        /// <param name="onMoveEnd"></param>
        /// <param name="type"></param>
        /// <param name="time"></param>
        public void toTarget(Vector3 pos, Quaternion ro, WelveZo.NoneParamCallBack onMoveEnd, ToTargetCamera.MoveType type, float time)
        {
            // The old controller is destroyed first. getMainCamera then refreshes m_Root, which is
            // the transform the new ToTargetCamera moves.
            stop();
            getMainCamera();
            m_Controler = new ToTargetCamera(m_Root, pos, ro, onMoveEnd, type, time);
        }

        /// <summary>
        /// 停止相机运动
        /// </summary>
        public void stop()
        {
            // destroy runs before the reference is dropped; with no controller, stop does nothing.
            if (m_Controler != null)
            {
                m_Controler.destroy();
                m_Controler = null;
            }
        }
       
        
        /// <summary>
        /// LateUpdate runs after every Update of the frame, so the controller works from the
        /// positions targets reached that frame.
        /// </summary>
        void LateUpdate()
        {
            update();
        }
        
        /// <summary>
        /// Public, so the controller can also be stepped outside LateUpdate.
        /// </summary>
        public void update()
        {
            if(m_Controler != null) {
                m_Controler.update();
            }

        }

        /// <summary>
        /// 获取当前相机的角度
        /// </summary>
        /// <returns></returns>
        public Vector3 cameraAngle { get { if (m_Root == null) { return Vector3.zero; } else { return m_Root.localRotation.eulerAngles; } } }
       

        /// <summary>
        /// 根据相机配置文件配置相机.
        /// </summary>
        /// <param name="cfgName"></param>
        public void cameraMoveWithConfig(string cfgName) {
            if(m_Cam == null) {
                return;
            }
        }

        

        /// <summary>
        /// 震动
        /// </summary>
        public void Shake(float shakeTime, float shakeIntensity) {
            // Does nothing when no CameraShake was assigned or found.
            if(m_Shake != null) {
                m_Shake.Shake(shakeTime, shakeIntensity);
            }
        }

        public Camera camera
        {
            get { return m_Cam; }
        }

        public Transform cameraTran
        {
            get { return m_CameraTran; }
        }

        public void MakeGray(float value)
        {
            m_gray.SetIntensity(value);
        }

        public void SetGrayEnable(bool value)
        {
            m_gray.enabled = value;
        }

        /// <summary>
        /// Clears every reference before the base singleton cleanup runs.
        /// </summary>
        protected override void OnDestroy()
        {
            m_Root = null;
            m_Cam = null;
            m_CameraTran = null;
            m_Controler = null;
            m_Shake = null;
            m_gray = null;
            base.OnDestroy();
        }
    }
}
