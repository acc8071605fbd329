/*
 * Keeps an NGUI element over a world-space target. The target point, shifted by an optional
 * local-space offset, is projected by the scene camera and mapped into UI local coordinates. With
 * updateAdjust on, LateUpdate follows the target every frame, and a once-per-second coroutine
 * turns the component off while the target is well off screen and back on when it returns. With it
 * off, the position updates only on enable, SetTarget or SyncPosition(pos).
 */
using UnityEngine;
using System.Collections;

namespace WelveZo
{
    public class NGUIFollowTarget : MonoBehaviour
    {
        [SerializeField]
        Transform target = null;
        [SerializeField]
        Camera sceneCamera = null;
        [SerializeField]
        Camera uiCamera = null;
        [SerializeField]
        Vector3 offset = Vector3.zero;
        [SerializeField]
        bool updateAdjust = false;

        Transform cacheTransform;
        Coroutine screenJudgeCoroutine;
        /// <summary>
        /// Sentinel returned when a camera is missing; it lies far outside the visible area.
        /// </summary>
        Vector3 offScreenPos = new Vector3(10000, 10000, 10000);

        void Awake()
        {
            if (cacheTransform == null)
            {
                cacheTransform = transform;
            }

            // Cameras are resolved here because Awake runs before OnEnable, whose first sync needs
            // them; cameras set in the inspector take priority.
            if (sceneCamera == null)
            {
                sceneCamera = Camera.main;
            }

            if (uiCamera == null)
            {
                uiCamera = UICamera.currentCamera;
            }
        }

        public Vector3 Offset
        {
            set
            {
                offset = value;
            }
            get { return offset; }
        }

        void Start()
        {
            if (updateAdjust)
            {
                screenJudgeCoroutine = Nirvana.Scheduler.RunCoroutine(OutScreenJudge());
            }
        }

        void OnEnable()
        {
            // Snaps to the target as soon as the element is shown or re-enabled by the off-screen
            // check, without waiting for LateUpdate.
            SyncPosition();
        }

        void OnDisable()
        {
        }

        void OnDestroy()
        {
            target = null;
            if (screenJudgeCoroutine != null)
            {
                Nirvana.Scheduler.StopRunCoroutine(screenJudgeCoroutine);
            }
        }

        void LateUpdate()
        {
            if (!updateAdjust)
            {
                return;
            }

            SyncPosition();
        }

        IEnumerator OutScreenJudge()
        {
            WaitForSeconds waitT = new WaitForSeconds(1);

            while (true)
            {
                yield return waitT;

                if (sceneCamera == null)
                {
                    continue;
                }

                if (target == null)
                {
                    continue;
                }

                Vector3 scenePos;

                if (offset != Vector3.zero)
                {
                    scenePos = target.TransformPoint(offset);
                }
                else
                {
                    scenePos = target.position;
                }

                // Viewport coordinates run from 0 to 1 across the screen, and the check below
                // allows a 0.3 margin, so x = 1.25 still counts as on screen while x = 1.35 does
                // not.
                Vector3 pt = sceneCamera.WorldToViewportPoint(scenePos);

                //这个地方十分特殊，屏幕范围外的范围值，视景体之外的点默认是120，120...
                //超出屏幕正常边界的时候，是110，110...
                bool isInScreen = pt.x > -0.3 && pt.x < 1.3 && pt.y > -0.3 && pt.y < 1.3;

                //活着且出了屏幕，关闭
                if (enabled && !isInScreen)
                {
                    // Disabling stops LateUpdate, so an off-screen element stops tracking until it
                    // comes back.
                    enabled = false;
                }
                //关闭且在屏幕内，开启
                else if (!enabled && isInScreen)
                {
                    enabled = true;
                }

                //规避bug，如果遇到跟随还在相机视野范围内的人，位置更新不了的问题
                if (cacheTransform.localPosition == offScreenPos)
                {
                    // A position equal to offScreenPos means an earlier conversion had no camera; resyncing
                    // here retries once a camera exists.
                    SyncPosition();
                }
            }
        }

        void SyncPosition()
        {
            if (target == null)
            {
                return;
            }

            if (cacheTransform == null)
            {
                cacheTransform = transform;
            }

            Vector3 scenePos;

            if (offset != Vector3.zero)
            {
                // The offset rotates and scales with the target.
                scenePos = target.TransformPoint(offset);
            }
            else
            {
                scenePos = target.position;
            }

            cacheTransform.localPosition = WorldToUI(scenePos);
        }

        Vector3 WorldToUI(Vector3 point)
        {
            if (sceneCamera == null || !sceneCamera.gameObject.activeInHierarchy)
            {
                sceneCamera = Camera.main;

                if (sceneCamera == null)
                {
                    return offScreenPos;
                }
            }

            if (uiCamera == null)
            {
                uiCamera = UICamera.currentCamera;
                if (uiCamera == null)
                {
                    return offScreenPos;
                }
            }

            // Example on a 1920x1080 screen: a point at screen (1460, 540) becomes (500, 0) after
            // centering, and is then multiplied by the UI camera's orthographicSize; depth is
            // dropped.
            Vector3 pos = sceneCamera.WorldToScreenPoint(point);
            pos.z = 0;
            pos.x -= Screen.width / 2f;
            pos.y -= Screen.height / 2f;
            pos *= uiCamera.orthographicSize;
            return pos;
        }

        /// <summary>
        /// Places the element over an arbitrary world point, ignoring target and offset; the next
        /// sync from the target overwrites it.
        /// </summary>
        public void SyncPosition(Vector3 pos)
        {
            if (cacheTransform == null)
            {
                cacheTransform = transform;
            }

            cacheTransform.localPosition = WorldToUI(pos);
        }

        public void SetTarget(Transform tar)
        {
            target = tar;
            SyncPosition();
        }
    }
}
