// Stand-in for the Cinema Director cutscene plug-in (namespace CinemaDirector): a Cutscene whose running
// time advances with the frames while it plays, with its track groups (actor groups that name the actor
// they animate, the director group), play/pause/stop/skip, looping and the Finished, Paused and Custom
// events. Tracks are not sampled; an actor group fires the Custom event with its actor at the times it
// lists.
using System;
using UnityEngine;

namespace CinemaDirector
{
    public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

    public class CutsceneEventArgs : EventArgs
    {
        /// <summary>The actor the event belongs to (null for the cutscene's own events).</summary>
        public GameObject EventActor;
        public CutsceneEventArgs() { }
        public CutsceneEventArgs(GameObject eventActor) { EventActor = eventActor; }
    }

    public class TrackGroup : MonoBehaviour
    {
        /// <summary>Running times at which the group raises the cutscene's Custom event.</summary>
        public float[] eventTimes;

        public Cutscene Cutscene => GetComponentInParent<Cutscene>();

        internal virtual void UpdateTrackGroup(Cutscene cutscene, float from, float to)
        {
            foreach (float t in eventTimes)
                if (t > from && t <= to)
                    cutscene.FireEvent(new CutsceneEventArgs(EventActor));
        }
        internal virtual GameObject EventActor => null;
    }

    public class ActorTrackGroup : TrackGroup
    {
        [SerializeField]
        private Transform actor;
        public Transform Actor { get => actor; set => actor = value; }
        internal override GameObject EventActor => actor != null ? actor.gameObject : null;
    }

    public class DirectorGroup : TrackGroup { }

    public class Cutscene : MonoBehaviour
    {
        public enum CutsceneState { Inactive, Playing, PreviewPlaying, Scrubbing, Paused }

        [SerializeField]
        private float duration = 30f;
        [SerializeField]
        private bool isLooping;
        [SerializeField]
        private bool isSkippable = true;
        [SerializeField]
        private bool canOptimize = true;

        private float runningTime;
        private CutsceneState state = CutsceneState.Inactive;
        private bool previewMode;

        public event CutsceneHandler CutsceneFinished;
        public event CutsceneHandler CutscenePaused;
        public event CutsceneHandler CutsceneCustom;

        public float Duration { get => duration; set => duration = Mathf.Max(0, value); }
        public float RunningTime { get => runningTime; set => runningTime = Mathf.Clamp(value, 0, duration); }
        public bool IsLooping { get => isLooping; set => isLooping = value; }
        public bool IsSkippable { get => isSkippable; set => isSkippable = value; }
        public bool CanOptimize { get => canOptimize; set => canOptimize = value; }
        public CutsceneState State => state;
        public bool IsInPreviewMode => previewMode;
        public TrackGroup[] TrackGroups => GetComponentsInChildren<TrackGroup>();
        public DirectorGroup DirectorGroup => GetComponentInChildren<DirectorGroup>();
        public TrackGroup[] GetTrackGroups() => TrackGroups;

        public void Optimize() { }
        public void Refresh() { }
        public void EnterPreviewMode() { previewMode = true; }
        public void ExitPreviewMode() { previewMode = false; Stop(); }

        public void Play()
        {
            if (state == CutsceneState.Inactive)
            {
                runningTime = 0;
                state = CutsceneState.Playing;
                UpdateGroups(-1, 0);
            }
            else if (state == CutsceneState.Paused || state == CutsceneState.Scrubbing) state = CutsceneState.Playing;
        }

        public void PreviewPlay()
        {
            EnterPreviewMode();
            if (state == CutsceneState.Inactive) runningTime = 0;
            state = CutsceneState.PreviewPlaying;
        }

        public void Pause()
        {
            if (state != CutsceneState.Playing && state != CutsceneState.PreviewPlaying) return;
            state = CutsceneState.Paused;
            CutscenePaused?.Invoke(this, new CutsceneEventArgs());
        }

        public void Stop()
        {
            runningTime = 0;
            state = CutsceneState.Inactive;
        }

        /// <summary>Jumps to the end and finishes, when the cutscene may be skipped.</summary>
        public void Skip()
        {
            if (!isSkippable || state == CutsceneState.Inactive) return;
            UpdateCutscene(duration - runningTime);
        }

        public void FireEvent(CutsceneEventArgs args) { CutsceneCustom?.Invoke(this, args); }

        /// <summary>Advances the running time; at the end a looping cutscene starts over, another finishes.</summary>
        public void UpdateCutscene(float deltaTime)
        {
            float from = runningTime, to = runningTime + deltaTime;
            if (to < duration)
            {
                runningTime = to;
                UpdateGroups(from, to);
                return;
            }
            runningTime = duration;
            UpdateGroups(from, duration);
            if (isLooping)
            {
                runningTime = to - duration;
                UpdateGroups(-1, runningTime);
                return;
            }
            state = CutsceneState.Inactive;
            runningTime = 0;
            CutsceneFinished?.Invoke(this, new CutsceneEventArgs());
        }

        public void ScrubToTime(float newTime)
        {
            state = CutsceneState.Scrubbing;
            SetRunningTime(newTime);
        }

        public void SetRunningTime(float time) { RunningTime = time; }

        void UpdateGroups(float from, float to)
        {
            foreach (TrackGroup g in TrackGroups) g.UpdateTrackGroup(this, from, to);
        }

        void Update()
        {
            if (state == CutsceneState.Playing || state == CutsceneState.PreviewPlaying) UpdateCutscene(Time.deltaTime);
        }
    }
}
