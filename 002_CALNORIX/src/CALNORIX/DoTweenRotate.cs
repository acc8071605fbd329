/*
 * Rotates this object's local Euler angles between two stored vectors with DOTween, in one of four
 * styles chosen by the inherited style field, and reports the end of a one-shot run to a Lua
 * function. PlayForward and PlayReverse set the direction and pass the endpoints to StyleFunction,
 * which dispatches to the method for the current style. The one-shot style builds one tweener per
 * direction on first use (and again once it was killed) and restarts it on later calls, while the
 * repeating styles chain fresh tweens from completion callbacks. StartValue and EndValue capture
 * the current angles into the endpoints. OnFinish calls the function stored by
 * SetCompleteCallBack, if any.
 */
using UnityEngine;
using LuaInterface;
using DG.Tweening;


namespace CALNORIX
{
    public class DoTweenRotate : DoTweener
    {
        /// <summary>
        /// Endpoint angles in degrees; PlayForward goes from fromRotate to toRotate and PlayReverse
        /// goes the other way.
        /// </summary>
        public Vector3 fromRotate;
        public Vector3 toRotate;
        public Transform mTransform;
        /// <summary>
        /// Set once Cache has run, so value access resolves mTransform only the first time.
        /// </summary>
        private bool mCache = false;

        /// <summary>
        /// Holds the forward one-shot tween for Restart, Play and Kill; mTweener2 holds the reverse
        /// one, and mTweener3 the running tween of a Loop or PingPong chain, for Kill.
        /// </summary>
        public Tweener mTweener;
        public Tweener mTweener2;
        public Tweener mTweener3;

        private LuaFunction func;

        /// <summary>
        /// Tells One which of the two cached tweeners to build or restart.
        /// </summary>
        private bool isPlayForward = true;

        /// <summary>
        /// Alias of value, read by StartValue and EndValue.
        /// </summary>
        public Vector3 rotate
        {
            set { this.value = value; }
            get { return value; }
        }

        public Vector3 value
        {
            get
            {
                if (!mCache) Cache();
                return mTransform.localEulerAngles;
            }
            set
            {
                if (!mCache) Cache();
                mTransform.localEulerAngles = value;
            }
        }

        public void Cache()
        {
            mCache = true;
            // Falls back to this component's own transform when none was assigned.
            if (mTransform == null) mTransform = transform;
        }

        public override void PlayForward()
        {
            isPlayForward = true;
            StyleFunction(fromRotate, toRotate);
        }
        public override void PlayReverse()
        {
            isPlayForward = false;
            StyleFunction(toRotate, fromRotate);
        }

        void StyleFunction(Vector3 From, Vector3 To)
        {
            if (mTransform == null) Cache();
            switch (style)
            {
                case Style.Once:
                    One(From, To);
                    break;
                case Style.Loop:
                    Loop(From, To);
                    break;
                case Style.Repeatedly:
                    Repeatedly(From, To);
                    break;
                case Style.PingPong:
                    PingPong(From, To);
                    break;
            }
        }

        private void One(Vector3 From, Vector3 To)
        {
            // Snaps to the start angles first, so every new or restarted run begins at From rather
            // than where an earlier run stopped.
            mTransform.localEulerAngles = From;
            if(isPlayForward)
            {
                // Built on the first call and again once the tweener was killed (auto-kill or Kill);
                // other calls restart the same tweener, so endpoint or animTime changes made after
                // that don't reach it.
                if(mTweener == null || !mTweener.IsActive())
                {
                    mTweener = mTransform.DOLocalRotate(To, animTime, rotateMode);
                    mTweener.SetAutoKill(isAutoKill ? true : false);
                    if (isStartPause) mTweener.Pause();
                    if (isStartRun) mTweener.Play();

                    // Completion is reported to Lua through OnFinish.
                    mTweener.OnComplete(()=>
                    {
                        OnFinish();
                    });
                }
                else
                {
                    mTweener.Restart();
                }
            }
            else
            {
                if(mTweener2 == null || !mTweener2.IsActive())
                {
                    // The reverse tween always uses FastBeyond360 instead of rotateMode, so it
                    // turns through the full angle difference, even past 360 degrees.
                    mTweener2 = mTransform.DOLocalRotate(To, animTime, RotateMode.FastBeyond360);
                    mTweener2.SetAutoKill(isAutoKill ? true : false);
                    if (isStartPause) mTweener2.Pause();
                    if (isStartRun) mTweener2.Play();

                    mTweener2.OnComplete(()=>
                    {
                        OnFinish();
                    });
                }
                else
                {
                    mTweener2.Restart();
                }
            }
        }
        private void Repeatedly(Vector3 From, Vector3 To)
        {
            // Runs two legs from From, to To and then back to From, once; neither leg calls OnFinish.
            mTransform.localEulerAngles = From;
            mTransform.DOLocalRotate(To, animTime).OnComplete(() =>
            {
                mTransform.DOLocalRotate(From, animTime);
            });
        }
        private void Loop(Vector3 From, Vector3 To)
        {
            mTransform.localEulerAngles = From;
            // Snaps back to From before each cycle, so 0 to 90 repeats as 0 to 90, 0 to 90, with no
            // end and no OnFinish.
            mTweener3 = mTransform.DOLocalRotate(To, animTime).OnComplete(() =>
            {
                Loop(From, To);
            });
        }
        private void PingPong(Vector3 From, Vector3 To)
        {
            // Swaps the endpoints on each completion, so with 0 and 90 the rotation goes to 90,
            // then to 0, then to 90 again, without end.
            mTweener3 = mTransform.DOLocalRotate(To, animTime).OnComplete(() =>
            {
                PingPong(To, From);
            });
        }

        protected override void StartValue()
        {
            // Captures the current local angles as the start endpoint.
            fromRotate = rotate;
        }

        protected override void EndValue()
        {
            toRotate = rotate;
        }

        void SetIsAutoKill(bool flag)
        {
            isAutoKill = flag;
        }

        public override void Play()
        {
            mTweener.Play();
        }

        public void ReStart()
        {
            mTweener.Restart();
        }

        /// <summary>
        /// 设置时间
        /// </summary>
        public void SetTime(float time)
        {
            animTime = time;
        }

        /// <summary>
        /// 动作完成后回调
        /// </summary>
        public void OnFinish()
        {
            // Calls the Lua function stored by SetCompleteCallBack with no arguments.
            if (func != null)
                func.Call();
        }

        /// <summary>
        /// C#添加动作完成后的回调函数
        /// </summary>
        /// <param name="func">需要添加的函数(类型: LuaFunction)</param>
        public void SetCompleteCallBack(LuaFunction func)
        {
            this.func = func;
        }


        public void Kill(bool flag)
        {
            // The forward tweener is killed and cleared, and a Loop or PingPong chain stopped; flag
            // is DOTween's complete argument, which jumps the forward tween to its end before killing
            // it (the chain has no end to jump to).
            if (mTweener != null) mTweener.Kill(flag);
            mTweener = null;
            if (mTweener3 != null) mTweener3.Kill();
        }

        private void OnDestroy()
        {
            if (mTweener != null) mTweener.Kill();
            mTweener = null;
        }
    }
}
