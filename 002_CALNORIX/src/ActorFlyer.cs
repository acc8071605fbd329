/*
 * Moves an effect object in a straight line toward a target transform at a fixed speed, turning to
 * face it, and reports Enable, Stop and Arrive events. Events go to both a multicast delegate
 * managed by RegisterEvent and a single per-flight callback set by BeginFly.
 */
using UnityEngine;
using Nirvana;


public class ActorFlyer : MonoBehaviour {
    public enum Event
    {
        Enable,
        Arrive,
        Stop
    }
    [SerializeField]
    float speed = 28f;

    static Nirvana.Logger logger = LogSystem.GetLogger("ActorFlyer");

    public System.Action<ActorFlyer, Event> m_EventDelegate;
    public System.Action<Event> m_FlyEvent;

    Transform m_Target=null;
    Transform cacheTransform;

    bool m_Flying = false;

    void Start()
    {

        cacheTransform = transform;
    }

    void OnEnable()
    {
        fireEvent(Event.Enable);
    }
    void Update () {

        if (!m_Flying)
            return;
        if (m_Target == null)
        {
            StopFly();
            return;
        }

        var dir = m_Target.position- cacheTransform.position;

        // Arrival means being within 1 unit (squared distance of at most 1). StopFly fires Stop
        // before Arrive is fired here, so callers see Stop and then Arrive.
        if (dir.sqrMagnitude<=1)
        {
            StopFly();
            fireEvent(Event.Arrive);
            return;
        }

        cacheTransform.forward = dir;
        // Step length is speed times frame time, for example 28 * 0.02 = 0.56 units. Each step
        // aims at the target's current position, so a moving target is followed.
        cacheTransform.position = cacheTransform.position + dir.normalized*speed*Time.deltaTime;

    }
    public void SetTarget(Transform target)
    {
        m_Target = target;
    }
    public void StopFly()
    {
        if (!m_Flying)
            return;
        m_Flying = false;
        fireEvent(Event.Stop);
    }
    /// <summary>
    /// Destruction in mid-flight still reports Stop.
    /// </summary>
    void OnDestroy()
    {
        StopFly();
    }
    public bool BeginFly(System.Action<Event> arrEve=null)
    {
        if(m_Target==null)
        {
            logger.LogError("BeginFlyer error!target is null");
            return false;
        }
        // Replaces any earlier flight callback; the callback is not cleared when the flight ends.
        m_FlyEvent = arrEve;
        m_Flying = true;
        return true;
    }
    /// <summary>
    /// 注册事件
    /// <returns>合并后的事件委托</returns>
    /// </summary>
    public System.Action<ActorFlyer, Event> RegisterEvent(System.Action<ActorFlyer, Event> del)
    {
        if (m_EventDelegate == null)
        {
            m_EventDelegate = del;
            return del;
        }
        else
        {
            return m_EventDelegate = (System.Action<ActorFlyer, Event>)System.Delegate.Combine(m_EventDelegate, del);
        }
    }

    public void UnRegisterEvent(System.Action<ActorFlyer, Event> del)
    {
        if (m_EventDelegate != null)
        {
            m_EventDelegate -= del;
        }
    }

    void fireEvent(Event eventName)
    {
        if (m_EventDelegate != null)
            m_EventDelegate(this, eventName);
        if (m_FlyEvent != null)
            m_FlyEvent(eventName);
    }
}
