/*
 * Makes the object follow a target Transform every frame. Chosen world-position axes are copied
 * with an offset, and world rotation and local scale can optionally be copied too. Update calls
 * one step for each enabled kind, and each step does nothing while no target is set. Position
 * changes can be held back by a precision threshold. Its square is cached in Awake and refreshed
 * by the SyncPositionPrecision setter, so the per-frame check needs no square root.
 */
using UnityEngine;


namespace WelveZo
{
    public class TransformByTarget : MonoBehaviour
    {
        /// <summary>
        /// 锚点
        /// </summary>
        [SerializeField] private Transform target;

        /// <summary>
        /// 同步位置
        /// </summary>
        [SerializeField] private bool syncPosition = true;
        public bool SyncPosition
        {
            get { return syncPosition; }
            set { syncPosition = value; }
        }

        /// <summary>
        /// 同步位置X
        /// </summary>
        [SerializeField] private bool syncPositionX = true;
        public bool SyncPositionX
        {
            get { return syncPositionX; }
            set { syncPositionX = value; }
        }

        /// <summary>
        /// 同步位置Y
        /// </summary>
        [SerializeField] private bool syncPositionY = true;
        public bool SyncPositionY
        {
            get { return syncPositionY; }
            set { syncPositionY = value; }
        }

        /// <summary>
        /// 同步位置Z
        /// </summary>
        [SerializeField] private bool syncPositionZ = true;
        public bool SyncPositionZ
        {
            get { return syncPositionZ; }
            set { syncPositionZ = value; }
        }

        /// <summary>
        /// 同步位置最低精度（0精确同步，数值越大，间断越明显）
        /// </summary>
        [SerializeField] private float syncPositionPrecision = 0;
        /// <summary>
        /// The square of syncPositionPrecision. It stays in step only when the value is changed
        /// through SyncPositionPrecision or set before Awake.
        /// </summary>
        private float sqrSyncPositionPrecision;
        public float SyncPositionPrecision
        {
            get { return syncPositionPrecision; }
            set
            {
                syncPositionPrecision = value;
                sqrSyncPositionPrecision = syncPositionPrecision * syncPositionPrecision;
            }
        }

        /// <summary>
        /// Added in world space to the target's position, one axis at a time.
        /// </summary>
        [SerializeField] private Vector3 posOffset = Vector3.zero;
        public Vector3 PositionOffset
        {
            get { return posOffset; }
            set { posOffset = value; }
        }

        /// <summary>
        /// 同步旋转
        /// </summary>
        [SerializeField] private bool syncRotation = false;
        public bool SyncRotation
        {
            get { return syncRotation; }
            set { syncRotation = value; }
        }

        /// <summary>
        /// 同步缩放
        /// </summary>
        [SerializeField] private bool syncScale = false;
        public bool SyncScale
        {
            get { return syncScale; }
            set { syncScale = value; }
        }


        /// <summary>
        /// 缓存的Transform组件
        /// </summary>
        private Transform cacheTransform;




        private void Awake()
        {
            if (cacheTransform == null)
            {
                cacheTransform = transform;
            }

            // Computes the cached square from the serialized value, because the inspector sets the
            // field without going through the property setter.
            sqrSyncPositionPrecision = syncPositionPrecision * syncPositionPrecision;
        }


        private void Start()
        {
            
        }


        private void Update()
        {
            if (syncPosition == true)
            {
                exeSyncPosition();
            }

            if (syncRotation == true)
            {
                exeSyncRotation();
            }

            if (syncScale == true)
            {
                exeSyncScale();
            }
        }


        /// <summary>
        /// 执行同步位置
        /// </summary>
        private void exeSyncPosition()
        {
            if (target == null)
            {
                return;
            }

            // Axes that are not synced keep the object's current value.
            Vector3 pos = cacheTransform.position;

			if(syncPositionX == true)
            {
                pos.x = target.position.x + posOffset.x;
            }

			if(syncPositionY == true)
			{
                pos.y = target.position.y + posOffset.y;
			}

			if(syncPositionZ == true)
			{
                pos.z = target.position.z + posOffset.z;
			}

            // Skips the move when it is shorter than the precision: with 0.1 the square is 0.01,
            // so a move of 0.05 (square 0.0025) is ignored. Small gaps build up until they pass
            // the threshold and the object jumps, which gives the stepped motion.
            if (syncPositionPrecision > 0)
            {
               if((cacheTransform.position-pos).sqrMagnitude < sqrSyncPositionPrecision)
               {
                   return;
               }
            }


            cacheTransform.position = pos;
        }


        /// <summary>
        /// 执行同步旋转
        /// </summary>
        private void exeSyncRotation()
        {
            if (target == null)
            {
                return;
            }

            // Copies world rotation directly; no offset is applied.
            cacheTransform.rotation = target.rotation;
        }


        /// <summary>
        /// 执行同步缩放
        /// </summary>
        private void exeSyncScale()
        {
            if (target == null)
            {
                return;
            }

            // Copies localScale, so scaling inherited from either object's parents is not taken
            // into account.
            cacheTransform.localScale = target.localScale;
        }

		public void SetTarget(Transform tar)
		{
            // Takes effect on the next Update; null stops all syncing.
            target = tar;
		}
    }
}
