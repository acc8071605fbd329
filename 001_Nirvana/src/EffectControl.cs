/*
 * Plays an effect: the particle systems under this object, as one. Play starts them, Pause and Resume
 * freeze and continue them, Stop ends their emission so that the effect fades out, and Reset clears
 * them for the next use. The effect keeps its own clock, scaled by PlaybackSpeed. Fadeout is how long
 * the last particles outlive the emission (the longest particle lifetime) and Duration how long a
 * play lasts without looping: the longest emission plus Fadeout. FadeoutEvent is raised when the
 * emission ends (at Duration - Fadeout, or on Stop) and FinishEvent when the last particles are gone.
 * Listeners belong to one play, as pooled effects are handed out again: each event forgets its
 * listeners once raised, and both forget them when the object is disabled (back to its pool), which
 * also stops the effect.
 */
using System;
using UnityEngine;

namespace Nirvana
{
    public class EffectControl : MonoBehaviour
    {
        private enum State
        {
            Stopped,
            Playing,
            Fading,
        }

        private ParticleSystem[] m_Systems;
        private State m_State = State.Stopped;
        private bool m_Paused;
        private bool? m_Looping;
        private float m_Speed = 1f;
        private float m_Time;
        private float m_FadeEnd;

        public event Action FinishEvent;

        public event Action FadeoutEvent;

        private ParticleSystem[] Systems
        {
            get
            {
                if (m_Systems == null)
                {
                    m_Systems = GetComponentsInChildren<ParticleSystem>(true);
                }
                return m_Systems;
            }
        }

        public float Fadeout
        {
            get
            {
                float fadeout = 0f;
                foreach (ParticleSystem ps in Systems)
                {
                    fadeout = Mathf.Max(fadeout, ps.main.startLifetime.constantMax);
                }
                return fadeout;
            }
        }

        public float Duration
        {
            get
            {
                float emission = 0f;
                foreach (ParticleSystem ps in Systems)
                {
                    emission = Mathf.Max(emission, ps.main.duration);
                }
                return emission + Fadeout;
            }
        }

        /// <summary>
        /// Until set, the effect loops when one of its particle systems does.
        /// </summary>
        public bool IsLooping
        {
            get
            {
                return m_Looping ?? Array.Exists(Systems, ps => ps.main.loop);
            }
            set
            {
                m_Looping = value;
                foreach (ParticleSystem ps in Systems)
                {
                    ParticleSystem.MainModule main = ps.main;
                    main.loop = value;
                }
            }
        }

        public bool IsPaused
        {
            get { return m_Paused; }
        }

        public bool IsStopped
        {
            get { return m_State == State.Stopped; }
        }

        public float PlaybackSpeed
        {
            get
            {
                return m_Speed;
            }
            set
            {
                m_Speed = value;
                foreach (ParticleSystem ps in Systems)
                {
                    ParticleSystem.MainModule main = ps.main;
                    main.simulationSpeed = value;
                }
            }
        }

        /// <summary>
        /// Starts the effect from its beginning; a paused effect resumes instead, and a playing one
        /// goes on.
        /// </summary>
        public void Play()
        {
            if (m_Paused)
            {
                Resume();
                return;
            }
            if (m_State == State.Playing)
            {
                return;
            }
            m_State = State.Playing;
            m_Time = 0f;
            foreach (ParticleSystem ps in Systems)
            {
                ps.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
                ps.Play(false);
            }
        }

        public void Pause()
        {
            if (m_State == State.Stopped || m_Paused)
            {
                return;
            }
            m_Paused = true;
            foreach (ParticleSystem ps in Systems)
            {
                ps.Pause(false);
            }
        }

        public void Resume()
        {
            if (!m_Paused)
            {
                return;
            }
            m_Paused = false;
            foreach (ParticleSystem ps in Systems)
            {
                ps.Play(false);
            }
        }

        /// <summary>
        /// Ends the emission of a playing effect; it finishes once its last particles are gone.
        /// </summary>
        public void Stop()
        {
            if (m_State != State.Playing)
            {
                return;
            }
            Resume();
            foreach (ParticleSystem ps in Systems)
            {
                ps.Stop(false, ParticleSystemStopBehavior.StopEmitting);
            }
            StartFadeout(m_Time + Fadeout);
            if (m_State == State.Fading && m_Time >= m_FadeEnd)
            {
                Finish();
            }
        }

        /// <summary>
        /// Clears the particles and rewinds the effect without raising its events; listeners stay.
        /// </summary>
        public void Reset()
        {
            m_State = State.Stopped;
            m_Paused = false;
            m_Time = 0f;
            foreach (ParticleSystem ps in Systems)
            {
                ps.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
            }
        }

        private void Update()
        {
            if (m_State == State.Stopped || m_Paused)
            {
                return;
            }
            m_Time += Time.deltaTime * m_Speed;
            if (m_State == State.Playing && !IsLooping && m_Time >= Duration - Fadeout)
            {
                StartFadeout(Duration);
            }
            if (m_State == State.Fading && m_Time >= m_FadeEnd)
            {
                Finish();
            }
        }

        private void OnDisable()
        {
            Reset();
            FinishEvent = null;
            FadeoutEvent = null;
        }

        private void StartFadeout(float end)
        {
            m_State = State.Fading;
            m_FadeEnd = end;
            Action fadeout = FadeoutEvent;
            FadeoutEvent = null;
            if (fadeout != null)
            {
                fadeout();
            }
        }

        private void Finish()
        {
            m_State = State.Stopped;
            Action finish = FinishEvent;
            FinishEvent = null;
            if (finish != null)
            {
                finish();
            }
        }
    }
}
