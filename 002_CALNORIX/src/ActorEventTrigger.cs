/*
 * Base for triggers that run OnEventTriggered when the animator reports a named event, either at
 * once or after a delay. Init must be called first; it caches the animator and registers the
 * listener. Destroy removes the listener using the handle that Init stored.
 */
using UnityEngine;
using System.Collections;
using Nirvana;

/// <summary>
/// Actor event trigger.
/// 角色动画事件触发器
/// </summary>
[System.Serializable]
public abstract class ActorEventTrigger
{
    [SerializeField]
    private string eventName;
    [SerializeField]
    protected string eventParam;
    [SerializeField]
    private float delay = 0f;
	
    /// <summary>
    /// The cached animator.
    /// </summary>
    protected Animator animator;
    /// <summary>
    /// The cached event handle that triggers the callback function..
    /// </summary>
    System.Action<string, AnimatorStateInfo> eventHandle;

    /// <summary>
    /// Transform of the animator's object, set by Init; subclasses use it as the default reference
    /// node.
    /// </summary>
    protected Transform cacheTransform;

    /// <summary>
    /// Called when the specified event been triggered.
    /// </summary>
    protected abstract void OnEventTriggered();

    public virtual void Init(Animator animator)
    {
        this.animator = animator;
        cacheTransform = this.animator.transform;
        eventHandle = animator.ListenEvent(eventName, (param,st) =>
        {
            // An empty eventParam matches any parameter; otherwise the event's parameter must
            // equal it exactly.
            if (string.IsNullOrEmpty(eventParam) || param == eventParam)
            {
                if (delay <= 0f)
                    this.OnEventTriggered();
                else
                    Scheduler.RunCoroutine(DelayTrigger());
            }
        });
    }

    /// <summary>
    /// Destroy the current event with name {@link eventName} registered to the animator.
    /// </summary>
    public virtual void Destroy()
    {
        if (animator != null)
        {
            animator.UnlistenEvent(eventName, eventHandle);
            animator = null;
        }
    }

    public virtual void OnEnable()
    {

    }

    public virtual void OnDisable()
    {

    }

    public virtual void Update()
    {
        
    }
    System.Collections.IEnumerator DelayTrigger()
    {
        yield return new WaitForSeconds(delay);
        // Destroy sets animator to null, and a destroyed animator also tests false, so a delayed
        // trigger that outlives its owner does nothing.
        if (animator)
            OnEventTriggered();
    }

    public virtual void Reset()
    {

    }

}
