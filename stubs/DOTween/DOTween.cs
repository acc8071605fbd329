// Stand-in for the DOTween tweening plug-in (namespaces DG.Tweening and DG.Tweening.Core): tweens advance
// with the engine's frame time, driven by a hidden DontDestroyOnLoad object made on demand; they ease (the
// Ease set or an AnimationCurve), play backwards, pause, restart, complete and die, calling their
// OnPlay/OnComplete/OnKill callbacks. A tween whose target is destroyed, or whose update throws, is killed.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sideways2D }
    public delegate void TweenCallback();

    public static class DOTween
    {
        static readonly List<Tweener> s_Tweens = new List<Tweener>();
        static DOTweenComponent s_Driver;

        internal static void Add(Tweener t)
        {
            if (s_Driver == null)
            {
                // First tween, or the engine was reset and took the driver with it: tweens left are stale.
                s_Tweens.Clear();
                var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
                Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(t);
        }
        internal static void Remove(Tweener t) { s_Tweens.Remove(t); }
        internal static void Update(float dt) { foreach (Tweener t in s_Tweens.ToArray()) t.Update(dt); }

        /// <summary>Tweens the alpha of a colour reached through the getter and setter.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float a0 = getter().a;
                return f => { Color c = getter(); c.a = a0 + (endValue - a0) * f; setter(c); };
            });
        }

        /// <summary>Kills every tween (their OnKill callbacks run); returns how many.</summary>
        public static int KillAll(bool complete = false)
        {
            Tweener[] all = s_Tweens.ToArray();
            foreach (Tweener t in all) t.Kill(complete);
            return all.Length;
        }

        /// <summary>Drops every tween without callbacks; with destroy, the driver object too.</summary>
        public static void Clear(bool destroy = false)
        {
            foreach (Tweener t in s_Tweens.ToArray()) t.Drop();
            s_Tweens.Clear();
            if (destroy && s_Driver != null) Object.Destroy(s_Driver.gameObject);
        }
    }

    public class Tweener
    {
        readonly Object m_Target;
        readonly Func<Action<float>> m_Setup; // reads the start value, returns the setter of an eased fraction
        Action<float> m_Apply;
        readonly float m_Duration;
        float m_Elapsed, m_Overshoot = 1.70158f;
        int m_Frame;
        bool m_Playing = true, m_PlayPending = true, m_Backwards, m_Killed, m_AutoKill = true;
        Ease m_Ease = Ease.OutQuad;
        AnimationCurve m_Curve;
        public TweenCallback onPlay, onComplete, onKill;

        internal Tweener(Object target, float duration, Func<Action<float>> setup)
        {
            m_Target = target; m_Duration = Math.Max(0, duration); m_Setup = setup; m_Frame = Time.frameCount;
            DOTween.Add(this);
        }

        public Tweener SetEase(Ease ease, float overshoot) { m_Ease = ease; m_Overshoot = overshoot; return this; }
        public Tweener SetEase(AnimationCurve curve) { m_Ease = Ease.INTERNAL_Custom; m_Curve = curve; return this; }
        public Tweener SetAutoKill(bool autoKill) { m_AutoKill = autoKill; return this; }
        public Tweener OnPlay(TweenCallback action) { onPlay = action; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        public Tweener Pause() { m_Playing = false; return this; }

        /// <summary>Resumes a paused tween; one at the end it is heading for stays put.</summary>
        public Tweener Play()
        {
            if (!m_Killed && !m_Playing && (m_Backwards ? m_Elapsed > 0 : !(m_Elapsed >= m_Duration && m_Apply != null)))
                m_Playing = m_PlayPending = true;
            return this;
        }

        public Tweener PlayBackwards()
        {
            if (m_Killed) return this;
            m_Backwards = true;
            if (!m_Playing && m_Elapsed > 0) m_Playing = m_PlayPending = true;
            return this;
        }

        /// <summary>Rewinds to the start value and plays forward again.</summary>
        public Tweener Restart(bool includeDelay = true)
        {
            // includeDelay is ignored in this stub, whose tweens carry no delay; in DOTween it
            // decides whether the restarted tween waits out its delay again or skips it.
            if (m_Killed) return this;
            Startup();
            m_Elapsed = 0; m_Backwards = false;
            Apply();
            m_Playing = m_PlayPending = true;
            m_Frame = Time.frameCount;
            return this;
        }

        /// <summary>Kills the tween; with complete it first jumps to its end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (m_Killed) return;
            if (complete)
            {
                Startup();
                m_Elapsed = m_Duration; m_Backwards = false;
                Apply();
                onComplete?.Invoke();
            }
            Drop();
            DOTween.Remove(this);
            onKill?.Invoke();
        }

        internal void Drop() { m_Killed = true; m_Playing = false; }

        /// <summary>False once the tween is killed (by Kill, auto-kill after completing, KillAll or Clear).</summary>
        public bool IsActive() => !m_Killed;

        internal void Update(float dt)
        {
            if (m_Killed || !m_Playing || m_Frame == Time.frameCount) return;
            try
            {
                if (!ReferenceEquals(m_Target, null) && m_Target == null) { Kill(); return; }
                Startup();
                if (m_PlayPending)
                {
                    m_PlayPending = false;
                    onPlay?.Invoke();
                    if (m_Killed || !m_Playing) return;
                }
                m_Elapsed += m_Backwards ? -dt : dt;
                if (m_Elapsed > m_Duration - 1e-5f) m_Elapsed = m_Duration;
                if (m_Elapsed < 1e-5f) m_Elapsed = 0;
                Apply();
                if (m_Backwards && m_Elapsed <= 0) m_Playing = false;
                else if (!m_Backwards && m_Elapsed >= m_Duration)
                {
                    m_Playing = false;
                    onComplete?.Invoke();
                    if (m_AutoKill && !m_Playing) Kill();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Kill();
            }
        }

        void Startup() { if (m_Apply == null) m_Apply = m_Setup(); }

        void Apply()
        {
            float p = m_Duration <= 0 ? 1 : m_Elapsed / m_Duration;
            m_Apply(EaseManager.Evaluate(m_Ease, p, m_Overshoot, m_Curve));
        }
    }

    /// <summary>DOTween's Transform shortcuts.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 s = t.position; return f => t.position = Vector3.LerpUnclamped(s, endValue, f); });

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 s = t.localPosition; return f => t.localPosition = Vector3.LerpUnclamped(s, endValue, f); });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 s = t.localScale; return f => t.localScale = Vector3.LerpUnclamped(s, endValue, f); });

        /// <summary>Fast turns the short way to the end angles, FastBeyond360 through their whole difference;
        /// the AxisAdd modes add the angles about the local or world axes.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(t, duration, () =>
            {
                if (mode == RotateMode.LocalAxisAdd)
                {
                    Quaternion r0 = t.localRotation;
                    return f => t.localRotation = r0 * Quaternion.Euler(endValue * f);
                }
                if (mode == RotateMode.WorldAxisAdd)
                {
                    Quaternion r0 = t.rotation;
                    return f => t.rotation = Quaternion.Euler(endValue * f) * r0;
                }
                Vector3 s = t.localEulerAngles, d = endValue - s;
                if (mode == RotateMode.Fast) d = new Vector3(Wrap180(d.x), Wrap180(d.y), Wrap180(d.z));
                return f => t.localRotation = Quaternion.Euler(s + d * f);
            });

        static float Wrap180(float a) { a %= 360f; return a > 180 ? a - 360 : a < -180 ? a + 360 : a; }

        /// <summary>Moves from the current local position through the waypoints at even speed, along straight
        /// lines (Linear) or a Catmull-Rom spline through them.</summary>
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D) =>
            new Tweener(t, duration, () =>
            {
                var p = new List<Vector3> { t.localPosition };
                p.AddRange(path);
                Func<int, float, Vector3> at = pathType == PathType.Linear
                    ? (i, u) => Vector3.LerpUnclamped(p[i], p[i + 1], u)
                    : (i, u) => CatmullRom(p[Math.Max(i - 1, 0)], p[i], p[i + 1], p[Math.Min(i + 2, p.Count - 1)], u);
                var len = new float[p.Count - 1];
                float total = 0;
                for (int i = 0; i < len.Length; i++)
                {
                    for (int k = 1; k <= 10; k++) len[i] += Vector3.Distance(at(i, (k - 1) / 10f), at(i, k / 10f));
                    total += len[i];
                }
                return f =>
                {
                    float d = Mathf.Clamp01(f) * total;
                    int i = 0;
                    while (i < len.Length - 1 && d > len[i]) d -= len[i++];
                    t.localPosition = f >= 1 || len.Length == 0 ? p[p.Count - 1] : at(i, len[i] > 0 ? Mathf.Clamp01(d / len[i]) : 1);
                };
            });

        static Vector3 CatmullRom(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float u)
        {
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * (2 * b + (c - a) * u + (2 * a - 5 * b + 4 * c - d) * u2 + (3 * b - a - 3 * c + d) * u3);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden object whose Update advances every tween.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    /// <summary>Ease curves over a fraction p of the duration (0..1); overshoot is Back's overshoot,
    /// Elastic's amplitude and the Flash eases' number of flashes.</summary>
    public static class EaseManager
    {
        const float PI = (float)Math.PI;

        public static float Evaluate(Ease ease, float p, float overshoot, AnimationCurve curve)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1 - Mathf.Cos(p * PI / 2);
                case Ease.OutSine: return Mathf.Sin(p * PI / 2);
                case Ease.InOutSine: return (1 - Mathf.Cos(p * PI)) / 2;
                case Ease.InQuad: return In(p, 2);
                case Ease.InOutQuad: return InOut(p, 2);
                case Ease.InCubic: return In(p, 3);
                case Ease.OutCubic: return Out(p, 3);
                case Ease.InOutCubic: return InOut(p, 3);
                case Ease.InQuart: return In(p, 4);
                case Ease.OutQuart: return Out(p, 4);
                case Ease.InOutQuart: return InOut(p, 4);
                case Ease.InQuint: return In(p, 5);
                case Ease.OutQuint: return Out(p, 5);
                case Ease.InOutQuint: return InOut(p, 5);
                case Ease.InExpo: return p <= 0 ? 0 : Mathf.Pow(2, 10 * (p - 1));
                case Ease.OutExpo: return p >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * p);
                case Ease.InOutExpo:
                    return p <= 0 ? 0 : p >= 1 ? 1 : p < 0.5f ? Mathf.Pow(2, 20 * p - 10) / 2 : (2 - Mathf.Pow(2, -20 * p + 10)) / 2;
                case Ease.InCirc: return 1 - Mathf.Sqrt(1 - p * p);
                case Ease.OutCirc: return Mathf.Sqrt(1 - (p - 1) * (p - 1));
                case Ease.InOutCirc:
                    return p < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * p * p)) / 2 : (Mathf.Sqrt(1 - (2 - 2 * p) * (2 - 2 * p)) + 1) / 2;
                case Ease.InElastic: return p <= 0 || p >= 1 ? p : Elastic(p - 1, overshoot, 0.3f, false);
                case Ease.OutElastic: return p <= 0 || p >= 1 ? p : Elastic(p, overshoot, 0.3f, true) + 1;
                case Ease.InOutElastic:
                    if (p <= 0 || p >= 1) return p;
                    return p < 0.5f ? Elastic(2 * p - 1, overshoot, 0.45f, false) / 2 : Elastic(2 * p - 1, overshoot, 0.45f, true) / 2 + 1;
                case Ease.InBack: return p * p * ((overshoot + 1) * p - overshoot);
                case Ease.OutBack: p -= 1; return p * p * ((overshoot + 1) * p + overshoot) + 1;
                case Ease.InOutBack:
                {
                    float s = overshoot * 1.525f, q = 2 * p;
                    if (q < 1) return q * q * ((s + 1) * q - s) / 2;
                    q -= 2;
                    return (q * q * ((s + 1) * q + s) + 2) / 2;
                }
                case Ease.InBounce: return 1 - OutBounce(1 - p);
                case Ease.OutBounce: return OutBounce(p);
                case Ease.InOutBounce: return p < 0.5f ? (1 - OutBounce(1 - 2 * p)) / 2 : OutBounce(2 * p - 1) / 2 + 0.5f;
                case Ease.Flash: return Flash(p, overshoot);
                case Ease.InFlash: return Flash(p * p, overshoot);
                case Ease.OutFlash: return Flash(1 - (1 - p) * (1 - p), overshoot);
                case Ease.InOutFlash: return Flash(InOut(p, 2), overshoot);
                case Ease.INTERNAL_Zero: return 1;
                case Ease.INTERNAL_Custom:
                    if (curve == null) return p;
                    return curve.length == 0 ? curve.Evaluate(p) : curve.Evaluate(p * curve.keys[curve.length - 1].time);
                default: return 1 - (1 - p) * (1 - p); // Unset and OutQuad: DOTween's default ease
            }
        }

        static float In(float p, int n) => Mathf.Pow(p, n);
        static float Out(float p, int n) => 1 - Mathf.Pow(1 - p, n);
        static float InOut(float p, int n) => p < 0.5f ? Mathf.Pow(2, n - 1) * Mathf.Pow(p, n) : 1 - Mathf.Pow(2 - 2 * p, n) / 2;

        // The decaying (outward) or growing sine wave shared by the elastic eases.
        static float Elastic(float q, float amplitude, float period, bool outward)
        {
            float s;
            if (amplitude < 1) { amplitude = 1; s = period / 4; }
            else s = period / (2 * PI) * (float)Math.Asin(1 / amplitude);
            float w = amplitude * Mathf.Sin((q - s) * 2 * PI / period);
            return outward ? w * Mathf.Pow(2, -10 * q) : -w * Mathf.Pow(2, 10 * q);
        }

        static float OutBounce(float p)
        {
            if (p < 1 / 2.75f) return 7.5625f * p * p;
            if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
            if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
            p -= 2.625f / 2.75f;
            return 7.5625f * p * p + 0.984375f;
        }

        // Goes back and forth between start (0) and end (1) as many times as flashes (odd ends at the end).
        static float Flash(float p, float flashes)
        {
            int n = Math.Max(1, (int)Math.Round(flashes));
            float x = Mathf.Clamp01(p) * n;
            int i = Math.Min((int)x, n - 1);
            float s = x - i;
            return i % 2 == 0 ? s : 1 - s;
        }
    }
}
