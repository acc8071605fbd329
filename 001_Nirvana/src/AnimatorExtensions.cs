/*
 * Named animation events on an Animator. A clip raises one through its animation event that calls the
 * function "AnimatorEvent" with the string parameter "name" or "name/param"; listeners of that name get
 * the param ("" when none) and the state the animator is in. ListenEvent adds a listener to the
 * dispatcher on the animator's object (added on first use) and returns the handle that UnlistenEvent
 * takes; WaitEvent hears only the next event of that name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    public static class AnimatorExtensions
    {
        public static Action<string, AnimatorStateInfo> ListenEvent(this Animator animator, string eventName, Action<string, AnimatorStateInfo> callback)
        {
            animator.gameObject.GetOrAddComponent<AnimatorEventDispatcher>().Add(eventName, callback, false);
            return callback;
        }

        public static void UnlistenEvent(this Animator animator, string eventName, Action<string, AnimatorStateInfo> handle)
        {
            if (animator == null || handle == null)
            {
                return;
            }
            var dispatcher = animator.GetComponent<AnimatorEventDispatcher>();
            if (dispatcher != null)
            {
                dispatcher.Remove(eventName, handle);
            }
        }

        public static void WaitEvent(this Animator animator, string eventName, Action<string, AnimatorStateInfo> callback)
        {
            animator.gameObject.GetOrAddComponent<AnimatorEventDispatcher>().Add(eventName, callback, true);
        }
    }

    /// <summary>
    /// Receives the clip's AnimatorEvent calls on the animator's object and hands them to the listeners.
    /// </summary>
    public class AnimatorEventDispatcher : MonoBehaviour
    {
        private class Listener
        {
            public Action<string, AnimatorStateInfo> callback;
            public bool once;
        }

        private readonly Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

        internal void Add(string eventName, Action<string, AnimatorStateInfo> callback, bool once)
        {
            if (callback == null)
            {
                return;
            }
            List<Listener> list;
            if (!listeners.TryGetValue(eventName, out list))
            {
                list = new List<Listener>();
                listeners.Add(eventName, list);
            }
            list.Add(new Listener { callback = callback, once = once });
        }

        internal void Remove(string eventName, Action<string, AnimatorStateInfo> callback)
        {
            List<Listener> list;
            if (listeners.TryGetValue(eventName, out list))
            {
                int index = list.FindIndex(l => l.callback == callback);
                if (index >= 0)
                {
                    list.RemoveAt(index);
                }
            }
        }

        private void AnimatorEvent(AnimationEvent evt)
        {
            string text = evt.stringParameter ?? string.Empty;
            int slash = text.IndexOf('/');
            string eventName = slash < 0 ? text : text.Substring(0, slash);
            string param = slash < 0 ? string.Empty : text.Substring(slash + 1);

            List<Listener> list;
            if (!listeners.TryGetValue(eventName, out list))
            {
                return;
            }
            // A listener may add or remove listeners, so the current ones are called from a copy.
            foreach (Listener listener in list.ToArray())
            {
                if (listener.once)
                {
                    list.Remove(listener);
                }
                listener.callback(param, evt.animatorStateInfo);
            }
        }
    }
}
