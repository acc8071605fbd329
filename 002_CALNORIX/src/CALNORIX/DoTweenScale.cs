/*
 * Scales this object's local scale between two stored vectors with DOTween, in one of four styles
 * chosen by the inherited style field, and reports the end of a one-shot run to a Lua function.
 * PlayForward and PlayReverse set the direction and pass the endpoints to StyleFunction, which
 * dispatches by style. The one-shot style builds one tweener per direction on first use (and again
 * once it was killed) and restarts it afterwards, while the repeating styles chain new tweens from
 * completion callbacks.
 * StartValue and EndValue copy the current scale into the endpoints. OnFinish calls the function
 * stored by SetCompleteCallBack, if any.
 */
using UnityEngine;
using LuaInterface;
using DG.Tweening;

namespace CALNORIX
{
    public class DoTweenScale : DoTweener
    {
        /// <summary>
        /// Endpoint scales; PlayForward goes from fromScale to toScale and PlayReverse goes the
        /// reverse way.
        /// </summary>
        public Vector3 fromScale;
        public Vector3 toScale;
        public Transform mTransform;
        /// <summary>
        /// Set once Cache has run, so value access resolves mTransform only the first time.
        /// </summary>
        private bool mCache = false;

        /// <summary>
        /// Forward one-shot tween kept for Restart, Play and Kill; mTweener2 is the reverse one, and
        /// mTweener3 the running tween of a Loop or PingPong chain, for Kill.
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
        /// Alias of value holding the local scale, read by StartValue and EndValue.
        /// </summary>
        public Vector3 scale
        {
            set { this.value = value; }
            get { return value; }
        }

        public Vector3 value
        {
            get
            {
                if (!mCache) Cache();
                return mTransform.localScale;
            }
            set
            {
                if (!mCache) Cache();
                mTransform.localScale = value;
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
            StyleFunction(fromScale, toScale);
        }
        public override void PlayReverse()
        {
            isPlayForward = false;
            StyleFunction(toScale, fromScale);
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
            // Snaps to the start scale so each new or restarted run begins at From.
            mTransform.localScale = From;
            if(isPlayForward)
            {
                // Built on the first call and again once it was killed (auto-kill or Kill); other
                // calls restart it, so endpoint or animTime changes made afterwards don't reach it.
                if(mTweener == null || !mTweener.IsActive())
                {
                    mTweener = mTransform.DOScale(To, animTime);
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
                    mTweener2 = mTransform.DOScale(To, animTime);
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
            // Starts at From, grows or shrinks to To, then returns to From once; OnFinish is not
            // called.
            mTransform.localScale = From;
            mTransform.DOScale(To, animTime).OnComplete(() =>
            {
                mTransform.DOScale(From, animTime);
            });
        }
        private void Loop(Vector3 From, Vector3 To)
        {
            mTransform.localScale = From;
            // Snaps back to From before each cycle, so 1 to 2 repeats as 1 to 2, 1 to 2, with no
            // end and no OnFinish.
            mTweener3 = mTransform.DOScale(To, animTime).OnComplete(() =>
            {
                Loop(From, To);
            });
        }
        private void PingPong(Vector3 From, Vector3 To)
        {
            // Swaps the endpoints on each completion, alternating between them indefinitely; e.g.
            // 1 and 2 go to 2, then to 1, then to 2.
            mTweener3 = mTransform.DOScale(To, animTime).OnComplete(() =>
            {
                PingPong(To, From);
            });
        }

        protected override void StartValue()
        {
            // Captures the current local scale as the start endpoint.
            fromScale = scale;
        }

        protected override void EndValue()
        {
            toScale = scale;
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
            // is DOTween's complete argument, which first jumps the forward tween to its end (the
            // chain has no end to jump to).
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
