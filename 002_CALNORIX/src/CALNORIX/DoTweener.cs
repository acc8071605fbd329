/*
 * Base of the inspector-configured DOTween components (alpha, position, rotation, scale). It holds
 * the settings every tween component shares: the style of run, the duration, the ease with its
 * overshoot (or, when ease is Unset, the animation curve), the rotate mode, and whether a finished
 * tween is killed, starts paused or is told to play when it is built. The subclasses build their
 * tweens from these in PlayForward and PlayReverse, and capture the current value as an endpoint in
 * StartValue and EndValue.
 */
using UnityEngine;
using DG.Tweening;

namespace CALNORIX
{
    public abstract class DoTweener : MonoBehaviour
    {
        /// <summary>
        /// How a subclass runs its tween: once, over and over, there and back, or back and forth.
        /// </summary>
        public enum Style
        {
            Once,
            Loop,
            Repeatedly,
            PingPong,
        }

        public Style style = Style.Once;
        public float animTime = 1f;
        public Ease ease = Ease.Linear;
        public float overshoot = 1.70158f;
        public AnimationCurve animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        public RotateMode rotateMode = RotateMode.Fast;
        public bool isAutoKill = false;
        public bool isStartPause = false;
        public bool isStartRun = false;

        public abstract void PlayForward();

        public abstract void PlayReverse();

        public abstract void Play();

        protected abstract void StartValue();

        protected abstract void EndValue();
    }
}
