/*
 * Wraps a CinemaDirector Cutscene so callers can bind actors to its actor track groups before
 * playback, then control it and subscribe to its events. Each ActorTrackFill pairs a track group
 * with an ActorData. RefreshAllActors starts a coroutine that asks every ActorData for a
 * WaitForFuncActor and polls them frame by frame until each reports done. It copies each resolved
 * Transform into its group and then invokes the callback. An actor comes either from a scene
 * lookup by path or from a caller-supplied function that may fill the wait object on a later
 * frame.
 */
using UnityEngine;
using System.Collections;
using CinemaDirector;
using System.Collections.Generic;

namespace CALNORIX
{
public class CutsceneHandle : MonoBehaviour {

    [System.Serializable]
    public class ActorData
    {
        public enum Type
        {
            FindGameObject,//在场景中找到该路径 GameObject
            FromAction,//通过参数回调获取
        }

        public enum RoleType
        {
            MainRole,
            Monster,
            NPC,
        }

        public enum Action
        {
            Agent,
            Anim,
        }

        [SerializeField]
        string actorKey;
        [SerializeField]
        Type getType;
        [SerializeField]
        RoleType roleType;
        [SerializeField]
        Action action;

        [SerializeField]
        int res_id;
        [SerializeField]
        int scene_id;

        /// <summary>
        /// Returns at once. With FindGameObject the result is already settled. With FromAction,
        /// func receives actorKey and this wait object and may set Actor or Error immediately or
        /// later. If getType is FromAction and func is null, the wait is returned with neither
        /// field set.
        /// </summary>
        public WaitForFuncActor GetActor(System.Action<string, WaitForFuncActor> func)
        {
            var wait = new WaitForFuncActor();
            if (getType == Type.FindGameObject)
            {
                var gb = GameObject.Find(actorKey);
                if (gb != null)
                {
                    wait.Actor = gb.transform;
                }else
                {
                    wait.Error = string.Format("Get actor by FindGameObject type error!actorKey={0}", actorKey);
                }
            }else if (getType == Type.FromAction && func != null)
            {
                func(actorKey, wait);
            }
            return wait;
        }
    }

    [System.Serializable]
    public class ActorTrackFill
    {
        [SerializeField]
        ActorTrackGroup actorGroup;
        [SerializeField]
        ActorData data;
        WaitForFuncActor wait;

        internal void FillData(System.Action<string, WaitForFuncActor> func)
        {
            wait = data.GetActor(func);
        }

        /// <summary>
        /// Reading this property has a side effect: once the wait is done it writes wait.Actor into
        /// the track group. A lookup that ended with only Error set still counts as done and
        /// assigns a null Actor.
        /// </summary>
        public bool IsDone
        {
            get
            {
                if (wait == null || !wait.IsDone) return false;
                actorGroup.Actor = wait.Actor;
                return true;
            }
        }
    }

    public class WaitForFuncActor
    {
        public string Error;
        public Transform Actor;

        internal bool IsDone
        {
            get
            {
                // Pending until either a non-empty error message or an actor is recorded.
                return !string.IsNullOrEmpty(Error) || Actor != null;
            }
        }
    }

    [SerializeField]
    Cutscene cutscene;
    [SerializeField]
    ActorTrackFill[] actorGetter;

    public Cutscene CutScene
    {
        get
        {
            return cutscene;
        }
    }

    void Awake()
    {
    }

    public void RefreshAllActors(System.Action<CutsceneHandle> callBack, System.Action<string, WaitForFuncActor> func)
    {
        StartCoroutine(CheckActors(callBack, func));
    }

    System.Collections.IEnumerator CheckActors(System.Action<CutsceneHandle> callBack, System.Action<string, WaitForFuncActor> func)
    {
        // All lookups are started before any waiting, so FromAction callbacks that finish on later
        // frames can all be in progress together.
        for (int i = 0; i != actorGetter.Length; i++)
        {
            actorGetter[i].FillData(func);
        }
        for (int i = 0; i != actorGetter.Length; i++)
        {
            if (!actorGetter[i].IsDone)
            {
                // Stepping i back and yielding one frame re-checks the same entry next frame, so
                // entries are awaited in order. Example with A done and B pending: i=1 fails, i
                // becomes 0, the loop raises it to 1, and B is checked again next frame.
                i--;
                yield return 0;
            }
        }

        if(callBack != null)
        {
            callBack(this);
        }
    }

    public void Play()
    {
        if (cutscene == null) return;
        cutscene.Play();
    }

    public void Stop()
    {
        if (cutscene == null) return;
        cutscene.Stop();
    }

    public void Pause()
    {
        if (cutscene == null) return;
        cutscene.Pause();
    }

    public void Skip()
    {
        if (cutscene == null) return;
        cutscene.Skip();
    }

    /// <summary>
    /// Subscriptions are forwarded to the Cutscene's events; with no cutscene assigned, adding or
    /// removing a handler does nothing.
    /// </summary>
    public event CutsceneHandler OnFinished
    {
        add
        {
            if (cutscene != null) cutscene.CutsceneFinished += value;
        }

        remove
        {
            if (cutscene != null) cutscene.CutsceneFinished -= value;
        }
    }

    public event CutsceneHandler OnPaused
    {
        add
        {
            if (cutscene != null) cutscene.CutscenePaused += value;
        }

        remove
        {
            if (cutscene != null) cutscene.CutscenePaused -= value;
        }
    }

    public event CutsceneHandler OnCustomEvent
    {
        add
        {
            if (cutscene != null) cutscene.CutsceneCustom += value;
        }

        remove
        {
            if (cutscene != null) cutscene.CutsceneCustom -= value;
        }
    }
}
}
