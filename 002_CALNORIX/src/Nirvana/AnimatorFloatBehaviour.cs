/*
 * Sets Animator float parameters on entering or exiting the state this behaviour sits on, using
 * two Inspector lists of name and value pairs. Each list is hashed once, on the first enter or
 * first exit, and the cached hashes are reused on every later call. Because of
 * SharedBetweenAnimators, a single instance and its cache are used by every Animator running the
 * controller.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    [SharedBetweenAnimators]
    public class AnimatorFloatBehaviour : StateMachineBehaviour
    {
        [SerializeField]
        private ParamData[] enterSets;
        [SerializeField]
        private ParamData[] exitSets;

        /// <summary>
        /// Separate flags let the exit list be hashed only when an exit first happens.
        /// </summary>
        private bool enterSetsInited = false;
        private bool exitSetsInited = false;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);

            if (!enterSetsInited)
            {
                // A null list still marks itself initialised, so the check is not repeated.
                if (null != enterSets)
                {
                    for (int i = 0; i != enterSets.Length; ++i)
                    {
                        enterSets[i].Init();
                    }
                }
                enterSetsInited = true;
            }

            if (null != enterSets)
            {
                for (int i = 0; i != enterSets.Length; ++i)
                {
                    enterSets[i].Execute(animator);
                }
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);

            if (!exitSetsInited)
            {
                if (null != exitSets)
                {
                    for (int i = 0; i != exitSets.Length; ++i)
                    {
                        exitSets[i].Init();
                    }
                }

                exitSetsInited = true;
            }

            if (null != exitSets)
            {
                for (int i = 0; i != exitSets.Length; ++i)
                {
                    exitSets[i].Execute(animator);
                }
            }
        }

        [Serializable]
        private class ParamData
        {
            [SerializeField]
            private string name;
            [SerializeField]
            private float data;

            /// <summary>
            /// Written only by Init; Execute relies on it having run first.
            /// </summary>
            private int hash;

            public void Init()
            {
                hash = Animator.StringToHash(name);
            }

            public void Execute(Animator anim)
            {
                anim.SetFloat(hash, data);
            }
        }

    }
}
