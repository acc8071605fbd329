/*
 * Sets the animator bool parameter named stateName to true once, on Start; nothing here sets it
 * back.
 */
using UnityEngine;

namespace WelveZo
{
    public class OpenWindowAnimator : MonoBehaviour
    {
        [SerializeField]
        Animator animator;
        [SerializeField]
        string stateName;

        void Start()
        {
            OpenAnimator();
        }

        void OpenAnimator()
        {
            animator.SetBool(stateName, true);
        }
    }
}
