/*
 * Delayed and repeating callbacks driven by the frame loop: one hidden object counts game time for
 * every timer and calls each one when it is due. A disposed timer never fires again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CALNORIX
{
    public class Timer : IDisposable
    {
        /// <summary>
        /// Advances the live timers each frame. It dies with the engine's objects, and its timers
        /// with it.
        /// </summary>
        internal class Driver : MonoBehaviour
        {
            private static Driver instance;
            private readonly List<Timer> timers = new List<Timer>();

            internal static void Add(Timer timer)
            {
                if (instance == null)
                {
                    var go = new GameObject("Timers");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Driver>();
                }
                instance.timers.Add(timer);
            }

            private void Update()
            {
                foreach (Timer timer in timers.ToArray())
                {
                    if (!timer.disposed && Time.time + 1e-4f >= timer.due)
                    {
                        timer.Fire();
                    }
                }
                timers.RemoveAll(t => t.disposed);
            }
        }

        protected float due;
        protected bool disposed;
        private readonly Action callback;

        protected Timer(float seconds, Action callback)
        {
            this.callback = callback;
            due = Time.time + seconds;
        }

        /// <summary>
        /// Calls the callback once, the given number of seconds from now.
        /// </summary>
        public static Timer Delay(float seconds, Action callback)
        {
            var timer = new Timer(seconds, callback);
            Driver.Add(timer);
            return timer;
        }

        protected virtual void Fire()
        {
            disposed = true;
            Call();
        }

        protected void Call()
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
