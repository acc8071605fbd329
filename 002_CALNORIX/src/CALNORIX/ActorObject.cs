/*
 * A character in the scene. It owns the animation-event triggers that play its effects, sounds and
 * camera shakes (its own lists, and those of the ActorObjectData combined into it under a key) and
 * drives them: Init binds them to the animator, then Update, OnEnable/OnDisable, Reset and
 * destruction are passed on to them. It also plays hurt effects, hands flyer events out and launches
 * flyers, walks a NavMesh agent to the position that a callback gives, and names its anchor points
 * (center, top) and its radius.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace CALNORIX
{
    public enum ActorState
    {
        IDLE = 0,
        MOVE = 1,
        ATTACK = 2,
        HURT = 3,
        DEAD = 4,
        SHOW = 5,
        IDLE_SP = 6,
    }

    public class ActorObject : MonoBehaviour
    {
        /// <summary>
        /// The hurt effect that an attacker's action gives this actor.
        /// </summary>
        [Serializable]
        public class HurtEffect
        {
            public string actionName;
            public int effectId;
        }

        private static int defaultHurtEff = 0;
        private static bool defaultHurtFilter = true;

        [SerializeField]
        private Transform centerPoint;
        [SerializeField]
        private Transform topPoint;
        [SerializeField]
        private float radius = 0.5f;
        [SerializeField]
        private HurtEffect[] hurtEffects;
        [SerializeField]
        private List<ActorEffectTrigger> effects;
        [SerializeField]
        private List<ActorSoundTrigger> sounds;
        [SerializeField]
        private List<ActorCameraShakeTrigger> cameraShakes;

        private readonly Dictionary<string, ActorObjectData> datas = new Dictionary<string, ActorObjectData>();
        private Animator animator;
        private bool inited = false;
        private bool isMainRole = false;
        private bool effectShow = true;
        private bool ignoreEffectFilter = false;
        private Action<int, string, int> flyerEvent;

        private NavMeshAgent moveAgent;
        private Func<Vector3> moveTargetPosGet;
        private Action moveEndAction;

        public Transform CenterPoint
        {
            get { return centerPoint; }
        }

        public Transform TopPoint
        {
            get { return topPoint; }
        }

        public float Radius
        {
            get { return radius; }
        }

        public bool IsMainRole
        {
            set
            {
                isMainRole = value;
                foreach (var t in AllTriggers())
                {
                    var shake = t as ActorCameraShakeTrigger;
                    if (shake != null)
                    {
                        shake.SetMainRole(value);
                    }
                }
            }
        }

        /// <summary>
        /// The hurt effect played when the attacker's action names none of this actor's own; with
        /// isFilter false it plays whatever the effect manager's filter says.
        /// </summary>
        public static void SetDefaultHurtEff(int effId, bool isFilter)
        {
            defaultHurtEff = effId;
            defaultHurtFilter = isFilter;
        }

        private IEnumerable<ActorEventTrigger> AllTriggers()
        {
            foreach (var t in effects)
            {
                yield return t;
            }
            foreach (var t in sounds)
            {
                yield return t;
            }
            foreach (var t in cameraShakes)
            {
                yield return t;
            }
            foreach (var data in datas.Values)
            {
                if (data == null)
                {
                    continue;
                }
                foreach (var t in data.Triggers)
                {
                    yield return t;
                }
            }
        }

        private IEnumerable<ActorEffectTrigger> AllEffects()
        {
            foreach (var t in AllTriggers())
            {
                var effect = t as ActorEffectTrigger;
                if (effect != null)
                {
                    yield return effect;
                }
            }
        }

        /// <summary>
        /// Binds the triggers to the animator on this object or under it. A second call does nothing.
        /// </summary>
        public void Init()
        {
            if (inited)
            {
                return;
            }
            animator = GetComponentInChildren<Animator>();
            if (animator == null)
            {
                Debug.LogError("ActorObject.Init: no Animator on " + name);
                return;
            }
            inited = true;
            foreach (var t in AllTriggers())
            {
                InitTrigger(t);
            }
        }

        private void InitTrigger(ActorEventTrigger t)
        {
            t.Init(animator);
            var effect = t as ActorEffectTrigger;
            if (effect != null)
            {
                effect.Enable = effectShow;
                effect.IgnoreFilter = ignoreEffectFilter;
                effect.ListenFlyerEvent(flyerEvent);
            }
            var shake = t as ActorCameraShakeTrigger;
            if (shake != null)
            {
                shake.SetMainRole(isMainRole);
            }
        }

        /// <summary>
        /// Back to the state of a new actor (for reuse from a pool): the triggers reset, not the main
        /// role, effects shown and filtered, no flyer listener, no movement.
        /// </summary>
        public void Reset()
        {
            foreach (var t in AllTriggers())
            {
                t.Reset();
            }
            isMainRole = false;
            effectShow = true;
            ignoreEffectFilter = false;
            flyerEvent = null;
            moveAgent = null;
            moveTargetPosGet = null;
            moveEndAction = null;
        }

        public void CombineData(string key, ActorObjectData data)
        {
            ClearData(key);
            if (data == null)
            {
                return;
            }
            datas[key] = data;
            if (inited)
            {
                foreach (var t in data.Triggers)
                {
                    InitTrigger(t);
                }
            }
        }

        public void ClearData(string key)
        {
            ActorObjectData data;
            if (!datas.TryGetValue(key, out data))
            {
                return;
            }
            datas.Remove(key);
            if (inited && data != null)
            {
                foreach (var t in data.Triggers)
                {
                    t.Destroy();
                }
            }
        }

        public void SetEffectShowEnable(bool enable)
        {
            effectShow = enable;
            foreach (var effect in AllEffects())
            {
                effect.Enable = enable;
            }
        }

        public void SetIgnoreEffectFilter(bool ignore)
        {
            ignoreEffectFilter = ignore;
            foreach (var effect in AllEffects())
            {
                effect.IgnoreFilter = ignore;
            }
        }

        /// <summary>
        /// Plays at pos the hurt effect that the attacker's action gives, or else the default one.
        /// </summary>
        public void PlayHurt(string actionName, Vector3 pos)
        {
            if (!effectShow)
            {
                return;
            }
            int effId = defaultHurtEff;
            bool forceGet = !defaultHurtFilter;
            foreach (var hurt in hurtEffects)
            {
                if (hurt != null && hurt.actionName == actionName)
                {
                    effId = hurt.effectId;
                    forceGet = false;
                    break;
                }
            }
            var manager = EffectManager.Singleton();
            if (effId <= 0 || manager == null)
            {
                return;
            }
            manager.GetEffect(effId, (obj) =>
            {
                if (obj == null)
                {
                    return;
                }
                obj.transform.position = pos;
                var effect = obj.GetComponent<Nirvana.EffectControl>();
                if (effect == null)
                {
                    manager.RecycleEffect(obj);
                    return;
                }
                Action finish = null;
                finish = () =>
                {
                    effect.FinishEvent -= finish;
                    manager.RecycleEffect(obj);
                };
                effect.Reset();
                effect.FinishEvent += finish;
                effect.Play();
            }, forceGet);
        }

        /// <summary>
        /// The flyer triggers report their events here (trigger handle, event parameter, effect type)
        /// instead of playing; LaunchFlyer then launches the one named by its handle.
        /// </summary>
        public void ListenFlyerEvent(Action<int, string, int> eve)
        {
            flyerEvent = eve;
            foreach (var effect in AllEffects())
            {
                effect.ListenFlyerEvent(eve);
            }
        }

        public void LaunchFlyer(int flyerHandle, Transform target, Action callback)
        {
            var effect = FindEffect(flyerHandle);
            if (effect == null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            effect.LaunchFlyer(target, callback);
        }

        public void PlayEffect(int effHandle, Vector3 pos)
        {
            var effect = FindEffect(effHandle);
            if (effect != null)
            {
                effect.PlayEffect(pos);
            }
        }

        private ActorEffectTrigger FindEffect(int handle)
        {
            foreach (var effect in AllEffects())
            {
                if (effect.handle == handle)
                {
                    return effect;
                }
            }
            return null;
        }

        public void SetMoveAgent(NavMeshAgent agent)
        {
            moveAgent = agent;
        }

        /// <summary>
        /// Walks the agent toward the position the callback gives, asked again each frame, until it
        /// is reached; then the end action runs once.
        /// </summary>
        public void SetMoveTargetPosGet(Func<Vector3> posGet)
        {
            moveTargetPosGet = posGet;
        }

        public void SetMoveEndAction(Action action)
        {
            moveEndAction = action;
        }

        private void UpdateMove()
        {
            if (moveAgent == null || !moveAgent.enabled || moveTargetPosGet == null)
            {
                return;
            }
            Vector3 target = moveTargetPosGet();
            if (!moveAgent.hasPath || (moveAgent.destination - target).sqrMagnitude > 0.0001f)
            {
                moveAgent.SetDestination(target);
            }
            if (!moveAgent.pathPending && moveAgent.remainingDistance <= moveAgent.stoppingDistance + 0.01f)
            {
                moveAgent.ResetPath();
                moveTargetPosGet = null;
                var end = moveEndAction;
                moveEndAction = null;
                if (end != null)
                {
                    end();
                }
            }
        }

        private void Update()
        {
            if (inited)
            {
                foreach (var t in AllTriggers())
                {
                    t.Update();
                }
            }
            UpdateMove();
        }

        private void OnEnable()
        {
            if (inited)
            {
                foreach (var t in AllTriggers())
                {
                    t.OnEnable();
                }
            }
        }

        private void OnDisable()
        {
            if (inited)
            {
                foreach (var t in AllTriggers())
                {
                    t.OnDisable();
                }
            }
        }

        private void OnDestroy()
        {
            if (inited)
            {
                foreach (var t in AllTriggers())
                {
                    t.Destroy();
                }
            }
            datas.Clear();
        }
    }
}
