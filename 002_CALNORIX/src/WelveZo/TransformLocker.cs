/*
 * Pins position, rotation and scale to stored values by writing them in every Update, so changes
 * made by other code are overwritten each frame this runs. Position and rotation can be locked in
 * local or world space; scale is locked only as localScale.
 */
using UnityEngine;


namespace WelveZo
{
    public class TransformLocker : MonoBehaviour
    {
        /// <summary>
        /// None leaves the property alone; Local and World pick the space the stored value is
        /// written in.
        /// </summary>
        private enum Type
        {
            None,
            Local,
            World
        }


        [SerializeField] Type lockPosition = Type.None;
        [SerializeField] Vector3 position;

        [SerializeField] Type lockEulerAngles = Type.None;
        /// <summary>
        /// Public, so other code can change the locked rotation at runtime.
        /// </summary>
        [SerializeField] public Vector3 eulerAngles;

        [SerializeField] bool lockScale = false;
        [SerializeField] Vector3 scale;
        
        
        
        private Transform cacheTransform;



        private void Awake()
        {
            cacheTransform = transform;
        }

        private void Update()
        {
            if (lockPosition == Type.Local)
            {
                cacheTransform.localPosition = position;
            }
            else if (lockPosition == Type.World)
            {
                cacheTransform.position = position;
            }

            if (lockEulerAngles == Type.Local)
            {
                cacheTransform.localEulerAngles = eulerAngles;
            }
            else if (lockEulerAngles == Type.World)
            {
                cacheTransform.eulerAngles = eulerAngles;
            }

            if (lockScale)
            {
                cacheTransform.localScale = scale;
            }
        }
    }

}
