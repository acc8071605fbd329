// Stand-in for the Unity engine's animation: Animator (parameters by name and hash, a controller's
// state machine whose StateMachineBehaviours get OnStateEnter/OnStateExit), RuntimeAnimatorController,
// AnimatorStateInfo and AnimationEvent. Nothing is sampled: a state is a name with behaviours and
// transitions; a transition is taken as soon as its conditions hold (no blending, no exit time), and the
// triggers it uses are consumed. A clip's events are fired by the host or a test with
// Animator.FireEvent, which calls the receivers on the animator's object as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    /// <summary>How a transition's condition compares its parameter (the editor's AnimatorConditionMode).</summary>
    public enum AnimatorConditionMode { If = 1, IfNot = 2, Greater = 3, Less = 4, Equals = 6, NotEqual = 7 }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public int shortNameHash => Animator.StringToHash(m_Name ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + m_Name);
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => name == m_Name || name == "Base Layer." + m_Name;
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public float time { get; set; }
        public AnimatorStateInfo animatorStateInfo { get; internal set; }
    }

    /// <summary>The controller asset: parameters with defaults, states and transitions, as the host builds them.</summary>
    public class RuntimeAnimatorController : Object
    {
        internal class State { public string name; public float length = 1; public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>(); }
        internal class Transition { public string from, to; public List<(int hash, AnimatorConditionMode mode, float threshold)> conditions = new List<(int, AnimatorConditionMode, float)>(); }

        internal readonly Dictionary<int, (AnimatorControllerParameterType type, float value)> m_Parameters = new Dictionary<int, (AnimatorControllerParameterType, float)>();
        internal readonly List<State> m_States = new List<State>();
        internal readonly List<Transition> m_Transitions = new List<Transition>();

        public void AddParameter(string name, AnimatorControllerParameterType type, float defaultValue = 0)
        {
            m_Parameters[Animator.StringToHash(name)] = (type, defaultValue);
        }
        /// <summary>Adds a state; the first one added is the default state.</summary>
        public void AddState(string name, float length = 1, params StateMachineBehaviour[] behaviours)
        {
            m_States.Add(new State { name = name, length = length, behaviours = new List<StateMachineBehaviour>(behaviours) });
        }
        /// <summary>Adds a transition (from null: from any state) on conditions (parameter, mode, threshold).</summary>
        public void AddTransition(string from, string to, params (string parameter, AnimatorConditionMode mode, float threshold)[] conditions)
        {
            var t = new Transition { from = from, to = to };
            foreach (var c in conditions) t.conditions.Add((Animator.StringToHash(c.parameter), c.mode, c.threshold));
            m_Transitions.Add(t);
        }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController m_Controller;
        readonly Dictionary<int, float> m_Values = new Dictionary<int, float>();
        RuntimeAnimatorController.State m_State;
        float m_StateTime;
        bool m_Moving;

        /// <summary>
        /// Nothing here reads speed; Unity scales how fast the animator plays by it.
        /// </summary>
        public float speed { get; set; } = 1;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set
            {
                m_Controller = value;
                m_Values.Clear();
                m_State = null;
                if (value == null) return;
                foreach (var p in value.m_Parameters) m_Values[p.Key] = p.Value.value;
                if (value.m_States.Count > 0) Enter(value.m_States[0]);
            }
        }

        /// <summary>CRC-32 of the name, as the engine hashes state and parameter names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void SetTrigger(string name) => Set(StringToHash(name), name, AnimatorControllerParameterType.Trigger, 1);
        public void SetTrigger(int id) => Set(id, null, AnimatorControllerParameterType.Trigger, 1);
        public void ResetTrigger(string name) => Set(StringToHash(name), name, AnimatorControllerParameterType.Trigger, 0);
        public void ResetTrigger(int id) => Set(id, null, AnimatorControllerParameterType.Trigger, 0);
        public void SetBool(string name, bool value) => Set(StringToHash(name), name, AnimatorControllerParameterType.Bool, value ? 1 : 0);
        public void SetBool(int id, bool value) => Set(id, null, AnimatorControllerParameterType.Bool, value ? 1 : 0);
        public void SetInteger(string name, int value) => Set(StringToHash(name), name, AnimatorControllerParameterType.Int, value);
        public void SetInteger(int id, int value) => Set(id, null, AnimatorControllerParameterType.Int, value);
        public void SetFloat(string name, float value) => Set(StringToHash(name), name, AnimatorControllerParameterType.Float, value);
        public void SetFloat(int id, float value) => Set(id, null, AnimatorControllerParameterType.Float, value);
        public bool GetBool(string name) => Get(StringToHash(name)) != 0;
        public bool GetBool(int id) => Get(id) != 0;
        public int GetInteger(string name) => (int)Get(StringToHash(name));
        public int GetInteger(int id) => (int)Get(id);
        public float GetFloat(string name) => Get(StringToHash(name));
        public float GetFloat(int id) => Get(id);

        /// <summary>
        /// layerIndex is ignored because this stub has only the base layer, while Unity reports the
        /// state of the layer asked for.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(m_State);

        /// <summary>Moves to the named state at once, as Play does.</summary>
        public void Play(string stateName)
        {
            RuntimeAnimatorController.State s = m_Controller?.m_States.Find(x => x.name == stateName);
            if (s == null) { Debug.LogWarning("Animator.Play: State could not be found"); return; }
            // The switch and its OnStateExit and OnStateEnter calls happen inside this call, while
            // Unity applies Play at the animator's next update.
            Go(s);
        }

        /// <summary>
        /// Fires a clip's animation event: every MonoBehaviour on this object with a method of that name
        /// taking an AnimationEvent, a string or nothing is called with it (host and test hook).
        /// </summary>
        public void FireEvent(string functionName, string stringParameter)
        {
            if (!isActiveAndEnabled) return;
            var e = new AnimationEvent { functionName = functionName, stringParameter = stringParameter ?? "", time = m_StateTime, animatorStateInfo = Info(m_State) };
            bool received = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                if (!mb.isActiveAndEnabled) continue;
                // Only these three signatures are searched for; Unity also delivers an event to a
                // method taking an int, a float or an Object.
                foreach (Type arg in new[] { typeof(AnimationEvent), typeof(string), null })
                {
                    MethodInfo m = Find(mb.GetType(), functionName, arg);
                    if (m == null) continue;
                    received = true;
                    try { m.Invoke(mb, arg == null ? null : new object[] { arg == typeof(string) ? (object)e.stringParameter : e }); }
                    catch (TargetInvocationException x) { Debug.LogException(x.InnerException); }
                    break;
                }
            }
            if (!received) Debug.LogError("'" + name + "' AnimationEvent '" + functionName + "' has no receiver! Are you missing a component?");
        }

        static MethodInfo Find(Type t, string name, Type arg)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name == name && (arg == null ? p.Length == 0 : p.Length == 1 && p[0].ParameterType == arg)) return m;
                }
            return null;
        }

        AnimatorStateInfo Info(RuntimeAnimatorController.State s) =>
            new AnimatorStateInfo { m_Name = s?.name, length = s?.length ?? 0, normalizedTime = s == null ? 0 : m_StateTime / s.length };

        float Get(int id) => m_Values.TryGetValue(id, out float v) ? v : 0;

        void Set(int id, string name, AnimatorControllerParameterType type, float value)
        {
            if (m_Controller == null) { Debug.LogWarning("Animator is not playing an AnimatorController"); return; }
            if (!m_Controller.m_Parameters.TryGetValue(id, out var p) || p.type != type)
            {
                Debug.LogWarning("Parameter '" + (name ?? "Hash " + id) + "' does not exist.");
                return;
            }
            m_Values[id] = value;
            // The transition is taken inside this call, so GetCurrentAnimatorStateInfo right after
            // SetTrigger already shows the new state; Unity evaluates transitions at the
            // animator's next update.
            Evaluate();
        }

        // Takes every transition whose conditions hold, from the current state or from any state.
        void Evaluate()
        {
            if (m_Moving || m_Controller == null) return;
            m_Moving = true;
            try
            {
                for (int guard = 0; guard < 64; guard++)
                {
                    RuntimeAnimatorController.Transition t = m_Controller.m_Transitions.Find(x =>
                        (x.from == null || x.from == m_State?.name) && x.conditions.TrueForAll(Holds));
                    if (t == null) break;
                    foreach (var c in t.conditions)
                        if (m_Controller.m_Parameters[c.hash].type == AnimatorControllerParameterType.Trigger) m_Values[c.hash] = 0;
                    RuntimeAnimatorController.State next = m_Controller.m_States.Find(s => s.name == t.to);
                    if (next == null) break;
                    Go(next);
                }
            }
            finally { m_Moving = false; }
        }

        bool Holds((int hash, AnimatorConditionMode mode, float threshold) c)
        {
            float v = Get(c.hash);
            switch (c.mode)
            {
                case AnimatorConditionMode.If: return v != 0;
                case AnimatorConditionMode.IfNot: return v == 0;
                case AnimatorConditionMode.Greater: return v > c.threshold;
                case AnimatorConditionMode.Less: return v < c.threshold;
                case AnimatorConditionMode.Equals: return v == c.threshold;
                default: return v != c.threshold;
            }
        }

        void Go(RuntimeAnimatorController.State next)
        {
            RuntimeAnimatorController.State old = m_State;
            if (old != null)
                foreach (StateMachineBehaviour b in old.behaviours) b.OnStateExit(this, Info(old), 0);
            Enter(next);
            Evaluate();
        }

        void Enter(RuntimeAnimatorController.State s)
        {
            m_State = s;
            m_StateTime = 0;
            foreach (StateMachineBehaviour b in s.behaviours) b.OnStateEnter(this, Info(s), 0);
        }
    }
}
