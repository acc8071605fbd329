/*
 * Drives game startup and shutdown from a singleton component. Awake turns the boot interface flag
 * on when nothing has set it yet. Start keeps the screen awake and asks the resource manager to
 * initialize, and that callback starts the Lua manager and runs the "main" script. Restart and
 * StopGame each notify Lua through a named function first. Restart then reloads the "Boot" scene
 * and destroys this object, and StopGame quits the application. Teardown unloads networking before
 * closing Lua, then destroys the manager objects listed in the inspector.
 */
using UnityEngine;
using DG.Tweening;
using CALNORIX;

namespace CALNORIX
{
    public class GameManager : MonoSingleton<GameManager>
    {
        [SerializeField]
        private GameObject[] managers = null;

        //------------------------------------------------------------------------

        protected override void Awake()
        {
            base.Awake();

            // A value that was already set is kept; only an unset flag is defaulted to active.
            if (!GameBoot.HasSetNewInterfaceFlag)
            {
                GameBoot.SetNewInterfaceActive(true);
            }
        }

        //------------------------------------------------------------------------

        void Start()
        {
            Init();
        }

        //------------------------------------------------------------------------

        private void Init()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // Lua starts only after resources are ready, because OnResourceInited is passed as the
            // completion callback instead of being called here.
            MonoSingleton<ResourceManager>.Singleton().initialize(OnResourceInited);
        }

        //------------------------------------------------------------------------

        public void OnResourceInited()
        {
            MonoSingleton<LuaManager>.Singleton().InitStart();
            MonoSingleton<LuaManager>.Singleton().DoFile("main");
        }

        //------------------------------------------------------------------------

        public void Restart()
        {
            // Lua is told about the restart before the scene switch, while this object and its
            // managers still exist.
            MonoSingleton<LuaManager>.Singleton().CallFunction("OnMainRestart");
            bootGame();
        }

        //------------------------------------------------------------------------

        private void bootGame()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Boot");
            // Destroying this object runs OnDestroy, which shuts down networking, Lua and the
            // listed managers.
            Destroy(gameObject);
        }

        //------------------------------------------------------------------------

        public void StopGame()
        {
            MonoSingleton<LuaManager>.Singleton().CallFunction("OnMainStop");
            Application.Quit();
        }

        //------------------------------------------------------------------------

        override protected void OnDestroy()
        {
            //提前释放KCP,避免待Dispose的对象因Update调用导致异常
            if (MonoSingleton<NetworkManager>.Singleton() != null)
            {
                MonoSingleton<NetworkManager>.Singleton().Unload();
            }

            if (MonoSingleton<LuaManager>.Singleton() != null)
            {
                MonoSingleton<LuaManager>.Singleton().Close();
            }

            // Listed objects may already be destroyed, so null entries are skipped.
            foreach (var go in managers)
            {
                if (go != null)
                    Destroy(go);
            }
            managers = null;

            base.OnDestroy();
            Debug.Log("~GameManager was destroyed");
        }

        //------------------------------------------------------------------------

        void FixedUpdate()
        {

        }

        //------------------------------------------------------------------------

        void Update()
        {
            // Touch handling is ticked once per frame from this Update.
            SceneTouchDelegate.Singleton().Update();
        }
    }
}
