/*
 * Moves this object's transform between From and To with DOTween, using the inherited DoTweener
 * style, ease and timing fields. PlayForward and PlayReverse give StyleFunction the endpoints in
 * opposite order. The Once style keeps one tween per direction, mTweener for forward and mTweener2
 * for reverse. Each is built on first use, restarted afterwards, and calls a Lua function on
 * completion. Loop, Repeatedly and PingPong start chains of tweens that are not stored.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using LuaInterface;
using WelveZo;

namespace CALNORIX
{
public class DoTweenPosition : DoTweener {
	[SerializeField]
	public Vector3 From;
	[SerializeField]
	public Vector3 To;
	
	private Transform mTransform;
	private bool isWorldSpace;
	private bool mCache;
    public Tweener mTweener;
    public Tweener mTweener2;
    public Tweener mTweener3;
    LuaFunction func;

    bool isPlayForward = true;

	public Vector3 position { get { return value; } set { this.value = value; } }
	/// <summary>
	/// isWorldSpace is never assigned in this class, so reads and writes go to localPosition.
	/// </summary>
	public Vector3 value
	{
		get
		{
			if (!mCache) Cache();
			return isWorldSpace ? mTransform.position : mTransform.localPosition;
		}
		set
		{
			if (!mCache) Cache();
			if (isWorldSpace)
			{
				mTransform.position = value;
			}
			else
			{
				mTransform.localPosition = value;
			}
		}
	}
	
	/// <summary>
	/// Only resolves the transform reference; mCache marks that this has happened.
	/// </summary>
	public void Cache ()
    {
        mCache = true;
        if (mTransform == null)
        {
            mTransform = transform;
        }
	}

	
	public override void PlayForward()
	{
        isPlayForward = true;
        StyleFunction(From, To);
        
	}
    public override void PlayReverse()
    {
        isPlayForward = false;
        StyleFunction(To, From);
    }
	void  StyleFunction(Vector3 From,Vector3 To)
	{	
		if(mTransform == null)
		{	
			Cache();
		}
		switch(style)
		{
		case Style.Once:
			One(From,To);
			break;
		case Style.Loop:
			Loop(From,To);
			break;
		case Style.Repeatedly:
			Repeatedly(From,To);
			break;
		case Style.PingPong:
			PingPong(From,To);
			break;
		}
	}

	void One(Vector3 From, Vector3 To)
    {
		// Snaps to the start point first, so a replay begins from it even if the previous run
		// stopped midway.
		mTransform.localPosition = From;
        if (isPlayForward)
        {
            // Built once per direction and afterwards only restarted. The stored tween keeps the
            // To it was created with, so changing To after the first play does not change its
            // target.
            if (mTweener == null)
            {
                // Ease.Unset selects the inherited animationCurve; any other ease uses overshoot
                // as its extra parameter.
                if (ease == Ease.Unset)
                {
                    mTweener = mTransform.DOLocalMove(To, animTime).SetEase(animationCurve);
                }
                else
                {
                    mTweener = mTransform.DOLocalMove(To, animTime).SetEase(ease, overshoot);
                }
                mTweener.SetAutoKill(isAutoKill ? true : false);
                if (isStartPause)
                {
                    mTweener.Pause();
                }
                if (isStartRun)
                {
                    mTweener.Play();
                }
                mTweener.OnPlay(() =>
                {
                    OnPlaying();
                });
                mTweener.OnComplete(() =>
                {
                    OnFinish();
                });
            }
            else
            {
                mTweener.Restart(true);
            }
        }
        else
        {
            if (mTweener2 == null)
            {
                // The reverse tween is built with no ease settings and no OnPlay hook.
                mTweener2 = mTransform.DOLocalMove(To, animTime);
                mTweener2.SetAutoKill(isAutoKill ? true : false);
                if (isStartPause)
                {
                    mTweener2.Pause();
                }
                if (isStartRun)
                {
                    mTweener2.Play();
                }
                mTweener2.OnComplete(() =>
                {
                    OnFinish();
                });
            }
            else
            {
                mTweener2.Restart(true);
            }
        }	
	}
	/// <summary>
	/// Goes From→To, then makes one move back to From, after which nothing follows.
	/// </summary>
	void Repeatedly(Vector3 From,Vector3 To)
	{
		mTransform.localPosition = From;
		mTransform.DOLocalMove(To, animTime).OnComplete(()=>
		    {	
				mTransform.DOLocalMove(From, animTime);
		    }
		);
	}
	/// <summary>
	/// Snaps to From and recurses on each completion, so the chain repeats with no end.
	/// </summary>
	void Loop(Vector3 From,Vector3 To)
	{
		mTransform.localPosition = From;
		mTransform.DOLocalMove(To, animTime).OnComplete(()=>
		{
			Loop(From,To);
		}
			);
	}

	/// <summary>
	/// Swaps endpoints on each completion without snapping, so the object moves back and forth with
	/// no end.
	/// </summary>
	void PingPong(Vector3 From,Vector3 To)
	{	
		mTransform.DOLocalMove(To, animTime).OnComplete(()=>
		{	
			PingPong(To,From);
		}
			);
	}

    protected override void StartValue()
    {
        From = position;
    }

    protected override void EndValue()
    {
        To = position;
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
	
    public void SetTime(float time)
    {
        animTime = time;
    }

	protected void OnFinish()
	{
		if (func != null)
			func.Call();
	}

    public void SetCompleteCallBack(LuaFunction func)
    {
        this.func = func;
    }

    /// <summary>
    /// Only the forward tween is killed and cleared; mTweener2 and any chained tweens are left
    /// running.
    /// </summary>
    public void Kill(bool flag)
    {
        mTweener.Kill(flag);
        mTweener = null;
    }

    void OnDestroy()
    {
        mTweener.Kill();
        mTweener = null;
    }

    void OnPlaying()
    {

    }

}
}
