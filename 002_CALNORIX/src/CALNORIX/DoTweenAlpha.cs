/*
 * Fades the alpha of a UIWidget or UISprite on the same object with DOTween, using the inherited
 * DoTweener settings for style, auto-kill and start pause or run. PlayForward and PlayReverse pass
 * the endpoints in opposite order to StyleFunction. StyleFunction picks a single tween, an endless
 * loop, one out-and-back pass or an endless ping-pong. The Once tween is kept in mTweener and
 * reused by later calls, while the chained styles keep their latest link in mTweener3. A Lua
 * function set through SetComleteCallBack runs when the Once tween completes.
 */
using WelveZo;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using LuaInterface;

namespace CALNORIX
{
public class DoTweenAlpha : DoTweener {
	
	public float StartAlpha;
	public float EndAlpha;
    public float durtion = 1;
    public bool isPlayForward = true;
    private bool isTweenerForward;
	private UISprite mSprite;
	private UIWidget mWidget;
	private bool mCached;
	private bool isOnlySprite;
    public Tweener mTweener;
    public Tweener mTweener3;

    LuaFunction func;

	public float alpha { get { return value; } set { this.value = value; } }
	public float value
	{
		get
		{
			Debug.LogError(mCached);
			// Components are looked up lazily on the first read or write; with neither one cached,
			// the getter returns 0.
			if (!mCached) Cache();
			if(mWidget != null)
			{
				return mWidget.alpha;
			}
			else if(mSprite != null)
			{
				return mSprite.color.a;
			}
			return 0;
		}
		set
		{
			if (!mCached) Cache();
			if(mWidget != null)
			{
				Color c = mWidget.color;
				c.a = value;
				mWidget.color = c;
			}
			else
			{
				Color c = mSprite.color;
				c.a = value;
				mSprite.color = c;
			}
		}
	}
	
	void Awake()
	{
		 
	}

	/// <summary>
	/// With neither component present, a UIWidget is added and Cache runs again, which then finds
	/// the added widget, so the recursion stops after one extra call.
	/// </summary>
	public void Cache()
	{
		mCached = true;
		mWidget = GetComponent<UIWidget>();
		mSprite = GetComponent<UISprite>();
		if (mWidget == null && mSprite == null)
		{
			Debug.LogError("没找到可控制透明值的组件");
			gameObject.AddComponent<UIWidget>();
			Cache();
		}
		else
		{	
			isOnlySprite = true;
		}
	}

	
	public override void PlayForward()
	{
        isPlayForward = true;
        StyleFunction(StartAlpha, EndAlpha, durtion, style);
        
	}
	public override void PlayReverse()
	{
        isPlayForward = false;
		StyleFunction(EndAlpha, StartAlpha, durtion,  style);
	}
	
	
	
	void StyleFunction(float fromAlpha,float toAlpha,float animTime,Style style)
	{
		if( mWidget == null)
		{	
			Cache();
		}
		// Only Once falls back to mSprite; Loop, Repeatedly and PingPong always tween mWidget.
		switch(style)
		{
			case Style.Once:
				One(fromAlpha, toAlpha, animTime);
				
				break;
			case Style.Loop:
				Loop(fromAlpha, toAlpha, animTime);
				break;
			case Style.Repeatedly:
				Repeatedly(fromAlpha, toAlpha, animTime);
				break;
			case Style.PingPong:
				PingPong(fromAlpha, toAlpha, animTime);
				break;
		}
	}
	
    protected override void StartValue()
    {
        StartAlpha = value;
    }

    protected override void EndValue()
    {
        EndAlpha = value;
    }

	void One(float fromAlpha , float toAlpha ,float time)
	{
		
		if(mWidget)
		{
            // A new tween is built only when none exists or the stored one is no longer active,
            // for example after auto-kill on completion. isTweenerForward records which direction
            // it was built for.
            if (mTweener == null || !mTweener.IsActive())
			{
				isTweenerForward = isPlayForward;
				mWidget.color = new Color(mWidget.color.r,mWidget.color.g, mWidget.color.b,fromAlpha);
				mTweener = DOTween.ToAlpha(()=> mWidget.color, x=> mWidget.color = x, toAlpha , time);
				mTweener.SetAutoKill(isAutoKill?true:false);
                // Both flags are applied in turn, so with both set the tween ends up playing.
                if(isStartPause)
                {
                    mTweener.Pause();
                }
                if(isStartRun)
                {
                    mTweener.Play();
                }
				// Only the Once style reports completion to the Lua callback.
				mTweener.OnComplete( ()=> 
				                   {
									   OnFinish();
								   }
				                   );
			}
			else
			{
                // Same direction restarts the stored tween. The opposite direction plays it
                // backwards instead of building a new one. Example with StartAlpha 0 and EndAlpha
                // 1: PlayForward builds 0→1, and a later PlayReverse runs that tween backwards
                // toward 0.
                if(isPlayForward == isTweenerForward)
                {
                    
                    mTweener.Restart(true);
                }else
                {
                    mTweener.PlayBackwards();
                }
				
			}
				
			
		}else if(mSprite)
		{
            if (mTweener == null || !mTweener.IsActive())
			{
				isTweenerForward = isPlayForward;
				mSprite.color = new Color(mSprite.color.r,mSprite.color.g, mSprite.color.b,fromAlpha);
				mTweener = DOTween.ToAlpha(()=> mSprite.color, x=> mSprite.color = x, toAlpha , time);
				mTweener.SetAutoKill(isAutoKill?true:false);
                if (isStartPause)
                {
                    mTweener.Pause();
                }
                if (isStartRun)
                {
                    mTweener.Play();
                }
				mTweener.OnComplete( ()=> 
				                   {
									OnFinish();
								   }
				                   );
			}
			else
			{
                if (isPlayForward == isTweenerForward)
				{
					
					mTweener.Restart(true);
				}else
				{
					mTweener.PlayBackwards();
				}
				
			}
		}
	}
	
	/// <summary>
	/// Runs from→to, then one tween back to fromAlpha. SetAutoKill(false) applies to the first
	/// tween only, because it is chained onto the value returned by OnComplete.
	/// </summary>
	void Repeatedly (float fromAlpha,float toAlpha,float time )
	{
		mWidget.color = new Color(mWidget.color.r,mWidget.color.g, mWidget.color.b,fromAlpha);
		DOTween.ToAlpha(()=> mWidget.color, x=> mWidget.color = x, toAlpha, time).OnComplete(
			()=> 
		{	
			DOTween.ToAlpha(()=> mWidget.color, x=> mWidget.color = x, fromAlpha, time);
		}
		             ).SetAutoKill(false);

	}
	
	/// <summary>
	/// Each cycle snaps alpha back to fromAlpha and recurses on completion, so the chain never ends
	/// by itself. mTweener3 is overwritten with each new link, and that link is what Kill and
	/// OnDestroy stop.
	/// </summary>
	void Loop (float fromAlpha,float toAlpha,float time)
	{
		mWidget.color = new Color(mWidget.color.r,mWidget.color.g, mWidget.color.b,fromAlpha);
		mTweener3 = DOTween.ToAlpha(()=> mWidget.color, x=> mWidget.color = x, toAlpha, time).OnComplete
			(
			()=> 
			{
				 Loop (fromAlpha,toAlpha,time);
			}
			);
	}
	
	/// <summary>
	/// Unlike Loop there is no snap; each completion swaps the endpoints, giving 0→1, 1→0, 0→1 and
	/// so on for endpoints 0 and 1.
	/// </summary>
	void PingPong(float fromAlpha,float toAlpha,float time)
	{
		mTweener3 = DOTween.ToAlpha(()=> mWidget.color, x=> mWidget.color = x, toAlpha, time).OnComplete
			(
				()=> 
				{
					 PingPong (toAlpha,fromAlpha,time);
				}
			    );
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

    public void OnFinish()
    {
        if (func != null)
            func.Call();
    }

    /// <summary>
    /// flag is DOTween's complete argument, so true moves the Once tween to its end state before
    /// killing it. Clearing mTweener makes the next Once play build a fresh tween.
    /// </summary>
    public void Kill(bool flag)
    {
        if (mTweener != null)
            mTweener.Kill(flag);
        mTweener = null;
        // A Loop or PingPong chain has no end to jump to, so it is only stopped.
        if (mTweener3 != null)
            mTweener3.Kill();
    }

    public void SetComleteCallBack(LuaFunction func )
    {
        this.func = func;
    }

    /// <summary>
    /// Stops both stored tweens so they no longer write to this object's colour after it is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (mTweener != null)
            mTweener.Kill();
        mTweener = null;
        if (mTweener3 != null)
            mTweener3.Kill();
    }
}
}
