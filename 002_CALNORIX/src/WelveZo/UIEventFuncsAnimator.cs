/*
 * Toggles an animator bool on each click of this object: the first click writes true, the next
 * false, and so on.
 */
using UnityEngine;

namespace WelveZo
{
    [RequireComponent(typeof(UIEventListener))]
    public class UIEventFuncsAnimator : MonoBehaviour
    {
        [SerializeField]
        Animator animator;
        [SerializeField]
        string stateName;

        bool state = true;

        void Awake()
        {
            UIEventListener listener = UIEventListener.Get(gameObject);
            listener.onClick += (go) =>
            {
                OnClickAnimator();
            };
            // Clears any drag and press handlers already on this object's shared listener, not
            // only ones added here.
            listener.onDrag = null;
            listener.onPress = null;
        }

        void OnClickAnimator()
        {
            animator.SetBool(stateName, state);
            state = !state;
        }
    }
}
