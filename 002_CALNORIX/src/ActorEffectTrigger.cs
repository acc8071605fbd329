/*
 * Plays a pooled or instantiated effect when an animation event fires, in one of three modes:
 * attached at a reference node, a flyer that travels to a target, or a target flyer placed at the
 * target. Init registers with the effect manager, whose answer decides whether the effect is
 * filtered; the resource is installed only once the trigger is enabled and unfiltered. Flyer modes
 * do not play on the event. They report it through the ListenFlyerEvent callback, and LaunchFlyer
 * does the launch. Every effect handed out is tracked in a list until it finishes, arrives or
 * stops, or until the trigger is destroyed.
 */
using Nirvana;
using UnityEngine;
using System;
using System.Collections.Generic;
using CALNORIX;

/// <summary>
/// 角色特效触发器
/// </summary>
[Serializable]
public class ActorEffectTrigger : ActorEventTrigger
{
    public enum EffectType
    {

        Attach,
        Flyer,
        TargetFlyer
    }
    enum LayerType
    {
        /// <summary>
        /// Negative sentinels for layer: DontCare leaves the effect's layers as they are, and
        /// FromParent copies the owner's layer; any other value is used as a layer number.
        /// </summary>
        DontCare=-2,
        FromParent=-1,
    }
    [SerializeField]
    [Tooltip("The reference node for the effect to play.")]
    private Transform referenceNode;

    [SerializeField]
    private string referenceNodePath;

    [SerializeField] 
    private EffectType effectType = EffectType.Attach;

    [SerializeField]
    private AssetID assetId;

    [SerializeField]
    private int effectId;

    [SerializeField]
    private bool syncLoad;

    [SerializeField]
    private GameObject effectPrefab;

    /// <summary>
    /// Set by the effect manager callback when the manager refuses effectId; IgnoreFilter overrides
    /// it.
    /// </summary>
    private bool m_FilterEffect = false;
    private bool m_IgnoreEffectFilter = false;
    /// <summary>
    /// True once the resource is ready. Sync mode needs nothing; pooled mode registers assetId with
    /// the pool.
    /// </summary>
    private bool m_HasinstallRes = false;
    /// <summary>
    /// Kept so that Destroy can unsubscribe the same delegate instance that Init added.
    /// </summary>
    private Action m_EffectManagerListener = null;

    //飞行道具信号 
    private System.Action<int, string, int> m_FlyerEve;

    public int handle
    {
        get
        {
            // -1 marks a handle not yet computed; the object's hash is then cached and passed to
            // the flyer listener as the identifying handle.
            if (m_Handle == -1)
            {
                m_Handle = GetHashCode();
            }
            return m_Handle;
        }
    }
    private int m_Handle = -1;
    /// <summary>
    /// 是否显示和播放
    /// </summary>
    public bool Enable
    {
        set
        {
            if (m_Enable == value)
                return;
            m_Enable = value;

            // Turning this off only stops new effects from being handed out; effects already
            // playing and the installed resource stay.
            if (m_Enable)
            {
                installEffectObj();
            }
        }
    }
    /// <summary>
    /// 外部过滤（强制无视EffectManager过滤）
    /// </summary>
    public bool IgnoreFilter
    {
        set
        {
            if (m_IgnoreEffectFilter == value)
            {
                return;
            }
            m_IgnoreEffectFilter = value;
            // Overriding the filter may be the first moment installation is allowed, so
            // installation is retried here.
            if (m_IgnoreEffectFilter)
            {
                installEffectObj();
            }
        }
    }

    bool isFilter
    {
        // Filtered only when the manager refused the effect and no override is set.
        get { return (!m_IgnoreEffectFilter) && m_FilterEffect; }
    }

    bool m_Enable = true;

    /// <summary>
    /// Whether attach to the reference node.
    /// </summary>
    [SerializeField]
    [Tooltip("Whether attach to the reference node.")]
    private bool isAttach = true;

    [SerializeField]
    private int layer = (int)LayerType.DontCare;

    LinkedList<EffectControl> effects = new LinkedList<EffectControl>();

    #region ActorEventTrigger overrides

    public override void Destroy()
    {

        if(m_EffectManagerListener!=null)
        {
            if (MonoSingleton<EffectManager>.Singleton() != null)
            {
                MonoSingleton<EffectManager>.Singleton().OnWidgetChange -= m_EffectManagerListener;
            }
            m_EffectManagerListener = null;
        }
        uninstallEffectObj();
        base.Destroy();
    }
    private void installEffectObj()
    {
        // Each guard can block installation; it is retried later by the Enable and IgnoreFilter
        // setters or by the manager callback.
        if (m_HasinstallRes)
            return;
        if (!m_Enable)
            return;
        if (isFilter)
            return;
        if(!syncLoad)
        {
            MonoSingleton<CALNORIX.GameObjectPool>.Singleton().RegisterPool(assetId);
        }
        m_HasinstallRes = true;
    }
    private GameObject getEffectObj()
    {
        if (!m_HasinstallRes)
            return null;
        if (!m_Enable)
            return null;
        if (isFilter)
            return null;
        if(syncLoad)
        {
            // Sync mode makes a fresh copy of the prefab each time, and releaseEffectObj destroys
            // it again.
            return GameObject.Instantiate(effectPrefab);
        }
        return MonoSingleton<CALNORIX.GameObjectPool>.Singleton().Get(assetId);
    }
    private void releaseEffectObj(GameObject obj)
    {
        if (syncLoad)
        {
            GameObject.Destroy(obj);
        }
        else
        {
            if (MonoSingleton<CALNORIX.GameObjectPool>.Singleton() != null)
            {
                MonoSingleton<CALNORIX.GameObjectPool>.Singleton().Release(obj);
            }
        }
    }
    private void uninstallEffectObj()
    {
        if (!m_HasinstallRes)
            return;
        foreach(var i in effects)
        {
            if(i!=null)
            {
                releaseEffectObj(i.gameObject);
            }
        }
        effects.Clear();
        m_HasinstallRes = false;
        if(!syncLoad)
        {
            if (MonoSingleton<CALNORIX.GameObjectPool>.Singleton() != null)
            {
                MonoSingleton<CALNORIX.GameObjectPool>.Singleton().UnregisterPool(assetId);
            }
        }
    }
    public override void Init(Animator animator)
    {
        base.Init(animator);
        Action callback = delegate {
            // Runs once now and again on every OnWidgetChange, so the filter follows the manager's
            // current setting and a newly allowed effect gets installed.
            m_FilterEffect = !MonoSingleton<EffectManager>.Singleton().CanPlay(effectId);
            installEffectObj();
        };
        callback();
        MonoSingleton<EffectManager>.Singleton().OnWidgetChange += callback;
        m_EffectManagerListener = callback;
    }

    public override void Reset()
    {
        base.Reset();
        // The filter override is set directly; Enable goes through its setter, so a trigger that was
        // disabled during Init installs its resource now.
        m_IgnoreEffectFilter = false;
        Enable = true;

        m_FlyerEve = null;
    }

    static Nirvana.Logger logger = LogSystem.GetLogger("ActorEffectTrigger");

    EffectControl getEffect()
    {
        var obj = getEffectObj();
        if (obj != null)
        {
            if (layer != (int)LayerType.DontCare)
            {
                // Example: layer -1 takes the owner object's layer, and layer 5 gives 5. Children
                // change only when the root's layer differs.
                int realLayer = layer == (int)LayerType.FromParent? cacheTransform.gameObject.layer: layer;
                if(obj.layer!=realLayer)
                {
                    // Includes inactive children so the whole effect hierarchy renders on one
                    // layer.
                    Transform[] childrenTransforms = obj.GetComponentsInChildren<Transform>(true);
                    if (childrenTransforms != null && childrenTransforms.Length > 0)
                    {
                        for (int i = 0; i < childrenTransforms.Length; i++)
                        {
                            if (childrenTransforms[i] != null)
                                childrenTransforms[i].gameObject.layer = realLayer;
                        }
                    }
                }
            }


            var effect = obj.GetComponent<EffectControl>();
            // Non-flyer effects release themselves when they finish; a Flyer is released by the
            // flight callback in LaunchFlyer instead.
            if (effectType != EffectType.Flyer)
            {
                effects.AddLast(effect);
                effect.FinishEvent += () => {

                    destroyEffect(effect);
                };

            }
            else
            {
                effects.AddLast(effect);
            }
            // Reset runs before each use because the same pooled object can be handed out again.
            effect.Reset();
            return effect;
        }
        return null;
    }
    void destroyEffect(EffectControl eff)
    {
        // Returns the object only while it is still tracked, so neither uninstall nor a finish or
        // arrival after uninstall releases it a second time.
        if (effects.Remove(eff))
        {
            releaseEffectObj(eff.gameObject);
        }
    }
    Transform getReference()
    {
        if (referenceNode != null)
        {
            return referenceNode;
        }

        // The path is resolved relative to the owner's transform and cached. If it is not found,
        // the field stays null and the lookup is retried on the next call.
        if (!string.IsNullOrEmpty(referenceNodePath))
        {
            referenceNode = cacheTransform.Find(referenceNodePath);
        }
        else
        {
            referenceNode = cacheTransform;
        }
        return referenceNode;
    }

    protected override void OnEventTriggered()
    {
        if(effectType==EffectType.Attach)
        {
            var effect = getEffect();
            if (effect != null)
            {
                var cache = effect.transform;
                if (cache != null)
                {
                    var refNode = getReference();
                    //update parent/position/rotation.
                    if (isAttach)
                    {
                        cache.parent = refNode;
                        cache.localPosition = Vector3.zero;
                        cache.localRotation = Quaternion.identity;
                        cache.localScale = Vector3.one;
                    }
                    else
                    {
                        cache.position = refNode.position;
                        cache.rotation = refNode.rotation;
                    }
                    effect.Play();
                }
            }
        }else if(effectType == EffectType.Flyer || effectType== EffectType.TargetFlyer)
        {
            if (m_FlyerEve != null)
            {
                // The int is the enum value: 1 for Flyer and 2 for TargetFlyer.
                m_FlyerEve(handle , eventParam, Convert.ToInt32( effectType));
            }
        }


    }
    /// <summary>
    /// Launches one flyer-mode effect. Flyer places it at the reference node and flies it to
    /// target, running eve on arrival; TargetFlyer places it at target and plays it in place.
    /// </summary>
    public void LaunchFlyer(Transform target, System.Action eve)
    {
        var refEffect = getEffect();
        if (refEffect == null)
        {
            // When no effect is available, a Flyer still runs eve so the caller's follow-up still
            // happens; a TargetFlyer skips it.
            if (effectType == ActorEffectTrigger.EffectType.Flyer)
            {
                if (eve != null)
                {
                    eve.Invoke();
                }
            }
            return;
        }
        bool play = false;
        Transform refCache = refEffect.transform;
        Transform refNode = null;
        if(effectType== ActorEffectTrigger.EffectType.TargetFlyer)
        {
            refNode = target;
        }
        else
        {
            refNode = getReference();
        }
        if (refNode != null)
        {
            refCache.position = refNode.position;
            refCache.rotation = refNode.rotation;
        }
        if (effectType== ActorEffectTrigger.EffectType.Flyer)
        {
            var fly = refEffect.GetComponent<ActorFlyer>();
            if (fly != null)
            {
                fly.SetTarget(target);
                play = fly.BeginFly((ActorFlyer.Event eveId) => {
                    switch (eveId)
                    {
                        case ActorFlyer.Event.Arrive:
                            {
                                eve.Invoke();
                                break;

                            }
                        default:
                            {
                                break;
                            }
                    }
                    // Trace on arrival: ActorFlyer fires Stop first, which releases refEffect and
                    // sets it to null. Then Arrive runs eve and finds refEffect null, so the
                    // object is released only once.
                    switch (eveId)
                    {
                        case ActorFlyer.Event.Arrive:
                        case ActorFlyer.Event.Stop:
                            {
                                if (refEffect != null)
                                {
                                    destroyEffect(refEffect);
                                    refEffect = null;
                                }
                                break;
                            }
                        default:
                            {
                                break;
                            }

                    }

                });
            }
            else
            {
                // Without an ActorFlyer the callback still runs and play stays false, so the
                // effect is released below.
                eve.Invoke();
                logger.LogError("发射法球失败!特效上没有挂载法球ActorFlyer组件！！");
            }
        }
        else
        {
            play = true;
        }

        if (play)
        {
            refEffect.Play();
        }
        else
        {
            // Reached when BeginFly refuses a null target or the ActorFlyer component is missing;
            // the unused effect goes back right away.
            destroyEffect(refEffect);
            refEffect = null;
        }
    }
    public void PlayEffect(Vector3 pos)
    {

        // Flyer effects move only through LaunchFlyer, because only its flight callback releases
        // them.
        if (effectType == ActorEffectTrigger.EffectType.Flyer)
            return;

        var effect = getEffect();
        if (effect != null)
        {
            var cache = effect.transform;
            cache.position = pos;
            effect.Play();
        }

    }
    /// <summary>
    /// Listens the unit flyer event.
    /// 目标点信号
    /// </summary>
    public void ListenFlyerEvent(System.Action<int,string,int> eve)
    {
        // Only one listener is kept: a later call replaces it, and other modes ignore the call.
        if (effectType == ActorEffectTrigger.EffectType.Flyer || effectType == ActorEffectTrigger.EffectType.TargetFlyer)
            m_FlyerEve = eve;
    }

    #endregion
}
