/*
 * A callback repeated at a fixed interval of game time until disposed. An interval of 0 or less
 * means "never": such a timer does not fire.
 */
using System;

namespace CALNORIX
{
    public class RepeatedTimer : Timer
    {
        private readonly float interval;

        private RepeatedTimer(float seconds, Action callback)
            : base(seconds, callback)
        {
            interval = seconds;
        }

        public static RepeatedTimer Repeat(float seconds, Action callback)
        {
            var timer = new RepeatedTimer(seconds, callback);
            if (seconds > 0f)
            {
                Driver.Add(timer);
            }
            return timer;
        }

        protected override void Fire()
        {
            due += interval;
            Call();
        }
    }
}
