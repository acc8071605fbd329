/*
 * Queues actions from any thread and runs them on Unity's main thread in the next Update of one
 * hidden, persistent instance created at load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nirvana
{
    [DisallowMultipleComponent]
    public class ToMainThread : MonoBehaviour
    {
        private static ToMainThread instance;
        private static List<System.Action> postTasks = new List<Action>();
        private static List<System.Action> postTasksExecuting = new List<Action>();


        public static void PostTask(System.Action task)
        {
            lock (postTasks)
            {
                postTasks.Add(task);
            }
        }

        void Awake()
        {
            DontDestroyOnLoad(this);
        }


        [RuntimeInitializeOnLoadMethod]
        static void Start()
        {
            if (instance == null)
            {
                var updater = new GameObject("ToMainThread", typeof(ToMainThread));
                DontDestroyOnLoad(updater);
                instance = updater.GetComponent<ToMainThread>();
                updater.hideFlags = HideFlags.HideAndDontSave;
            }
        }


        void Update()
        {
            lock (postTasks)
            {
                if (postTasks.Count > 0)
                {
                    // The batch is taken out under the lock and runs after it, so PostTask calls
                    // from other threads never wait on a running task. A task that posts adds to
                    // the emptied queue, and its new task runs next frame.
                    postTasksExecuting = new List<Action>(postTasks);
                    postTasks.Clear();
                }
            }
            foreach (var toExecute in postTasksExecuting)
            {
                try
                {
                    toExecute();
                }
                catch (Exception e)
                {
                    // A failing task is logged, and the rest of the batch still runs.
                    Debug.LogError(e.ToString());
                }
            }
            postTasksExecuting.Clear();
        }
    }

}
