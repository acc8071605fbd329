/*
 * Runs coroutines on one hidden component that survives scene loads, so a coroutine may outlive the
 * scene that started it (GameBoot's boot coroutine loads the level that replaces its own scene).
 */
using System.Collections;
using UnityEngine;

namespace Nirvana
{
    public static class Scheduler
    {
        private class Runner : MonoBehaviour
        {
        }

        private static Runner runner;

        private static Runner Host
        {
            get
            {
                if (runner == null)
                {
                    var go = new GameObject("Scheduler");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    Object.DontDestroyOnLoad(go);
                    runner = go.AddComponent<Runner>();
                }
                return runner;
            }
        }

        public static Coroutine RunCoroutine(IEnumerator coroutine)
        {
            return Host.StartCoroutine(coroutine);
        }

        public static void StopRunCoroutine(Coroutine coroutine)
        {
            if (coroutine != null && runner != null)
            {
                runner.StopCoroutine(coroutine);
            }
        }
    }
}
