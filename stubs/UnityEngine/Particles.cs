// Stand-in for the Unity engine's particle systems. No particles are simulated or drawn: a system keeps
// its settings (duration, loop, speed, particle lifetime) and its play state on the game clock. It
// emits from Play until its duration (for ever when looping) or until Stop, and stays alive while
// the last particles live (their lifetime) after it stops emitting; Pause freezes its clock.
using System;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
            public float constant { get => constantMax; set => constantMin = constantMax = value; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public float duration { get => m_System.m_Duration; set => m_System.m_Duration = value; }
            public bool loop { get => m_System.m_Loop; set => m_System.m_Loop = value; }
            public MinMaxCurve startLifetime { get => m_System.m_Lifetime; set => m_System.m_Lifetime = value; }
            public float simulationSpeed { get => m_System.m_Speed; set { m_System.Fold(); m_System.m_Speed = value; } }
        }

        float m_Duration = 5f, m_Speed = 1f;
        bool m_Loop = true;
        MinMaxCurve m_Lifetime = 5f;
        bool m_Started, m_Paused;
        float m_Elapsed, m_Since, m_StopAt = -1f;

        public MainModule main => new MainModule(this);

        // Simulated seconds since Play.
        float Now => m_Elapsed + (m_Started && !m_Paused ? (Time.time - m_Since) * m_Speed : 0f);
        void Fold() { m_Elapsed = Now; m_Since = Time.time; }
        float EmitEnd => m_StopAt >= 0f ? m_StopAt : m_Loop ? float.PositiveInfinity : m_Duration;

        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren)
        {
            if (withChildren)
            {
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) if (ps.IsAlive(false)) return true;
                return false;
            }
            return m_Started && Now < EmitEnd + m_Lifetime.constantMax;
        }
        public bool isEmitting => IsAlive(false) && Now < EmitEnd;
        public bool isPlaying => IsAlive(false) && !m_Paused;
        public bool isPaused => IsAlive(false) && m_Paused;
        public bool isStopped => !IsAlive(false);
        /// <summary>Playback position within the duration (it wraps while looping).</summary>
        public float time
        {
            get
            {
                if (!IsAlive(false)) return 0f;
                float t = Math.Min(Now, EmitEnd);
                return m_Loop && m_Duration > 0f ? t % m_Duration : Math.Min(t, m_Duration);
            }
        }

        void Each(bool withChildren, Action<ParticleSystem> action)
        {
            if (!withChildren) { action(this); return; }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true)) action(ps);
        }

        /// <summary>Resumes a paused system; otherwise starts it from the beginning unless it is emitting.</summary>
        public void Play(bool withChildren = true) => Each(withChildren, ps =>
        {
            if (ps.isPaused) { ps.m_Since = Time.time; ps.m_Paused = false; }
            else if (!ps.isEmitting) { ps.m_Started = true; ps.m_Paused = false; ps.m_Elapsed = 0f; ps.m_Since = Time.time; ps.m_StopAt = -1f; }
        });

        public void Pause(bool withChildren = true) => Each(withChildren, ps => { if (ps.IsAlive(false)) { ps.Fold(); ps.m_Paused = true; } });

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) => Each(withChildren, ps =>
        {
            if (!ps.IsAlive(false)) return;
            ps.Fold();
            ps.m_Paused = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.m_Started = false;
            else ps.m_StopAt = Math.Min(ps.m_Elapsed, ps.EmitEnd);
        });
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
