// The start of the program: it does the engine's part and no more. It builds the Boot scene as the
// scene file holds it, tells the engine what the main level holds, and runs frames until the game
// quits (or until the optional frame count given after the data folder has passed).
using System;
using System.Reflection;
using CALNORIX;
using UnityEngine;

public static class Program
{
    public const string BootScene = "Boot";
    public const string MainBundle = "levels/main";
    public const string MainScene = "Main";

    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Player <data folder> [frames]");
            return 2;
        }
        Setup(args[0]);
        // Closing the program (Ctrl+C) quits the game as closing the player window does.
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; Application.Quit(); };
        Engine.Start(BootScene);
        int frames = args.Length > 1 ? int.Parse(args[1]) : 0;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int frame = 1; !Engine.quitRequested && (frames <= 0 || frame <= frames); frame++)
        {
            Engine.Step();
            int ahead = (int)(frame * Engine.FrameStep * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                System.Threading.Thread.Sleep(ahead);
            }
        }
        Engine.Reset();
        return 0;
    }

    /// <summary>Points the engine at the data folder and registers the Boot scene and the main level.</summary>
    public static void Setup(string dataPath)
    {
        Engine.Reset();
        Engine.SetDataPath(dataPath);
        Engine.RegisterScene(BootScene, () => BuildBoot(MainBundle, MainScene));
        Engine.RegisterScene(MainScene, BuildMain);
    }

    /// <summary>The Boot scene: the logo texture under the UI root, and GameBoot with its serialized level.</summary>
    public static void BuildBoot(string bundleName, string sceneName)
    {
        var root = new GameObject("UI Root", typeof(UIRoot));
        var camera = new GameObject("Camera", typeof(Camera));
        camera.tag = "GuiCamera";
        camera.transform.SetParent(root.transform, false);
        var texture = new GameObject("Texture", typeof(UITexture));
        texture.transform.SetParent(camera.transform, false);

        var boot = Deserialize<GameBoot>("GameBoot", ("bundleName", bundleName), ("sceneName", sceneName));
        boot.gameObject.SetActive(true);
    }

    /// <summary>The main level: the scene camera rig, the game manager and the manager objects that it owns.</summary>
    public static void BuildMain()
    {
        var mainCamera = new GameObject("Main Camera", typeof(Camera), typeof(CameraGray));
        mainCamera.tag = "MainCamera";
        mainCamera.GetComponent<CameraGray>().enabled = false;
        var sceneCamera = Deserialize<SceneCameraDelegate>("SceneCamera",
            ("m_Cam", mainCamera.GetComponent<Camera>()), ("m_gray", mainCamera.GetComponent<CameraGray>()));
        mainCamera.transform.SetParent(sceneCamera.transform, false);
        sceneCamera.gameObject.SetActive(true);
        // The interface: NGUI's root and its camera (one unit per pixel at screen scale 1).
        var uiRoot = new GameObject("UI Root", typeof(UIRoot));
        var uiCamera = new GameObject("Camera", typeof(Camera), typeof(UICamera));
        uiCamera.tag = "GuiCamera";
        uiCamera.transform.SetParent(uiRoot.transform, false);
        uiCamera.GetComponent<Camera>().orthographic = true;
        uiCamera.GetComponent<Camera>().orthographicSize = 1f;
        GameObject[] managers =
        {
            Deserialize<ResourceManager>("ResourceManager").gameObject,
            Deserialize<LuaManager>("LuaManager").gameObject,
            Deserialize<NetworkManager>("NetworkManager").gameObject,
            Deserialize<PanelManager>("PanelManager", ("uiCamera", uiCamera.GetComponent<Camera>())).gameObject,
            Deserialize<ResidentObjectManager>("ResidentObjectManager").gameObject,
            Deserialize<GameObjectPool>("GameObjectPool").gameObject,
            Deserialize<EffectManager>("EffectManager", ("m_ResPath", "effect/{0}")).gameObject,
            Deserialize<DevHelper>("DevHelper").gameObject,
            Deserialize<AudioManager>("AudioManager").gameObject,
        };
        var game = Deserialize<GameManager>("GameManager", ("managers", managers));
        foreach (GameObject go in managers)
        {
            go.SetActive(true);
        }
        game.gameObject.SetActive(true);
    }

    /// <summary>
    /// An inactive object with the component and its serialized fields set, as the engine loads it
    /// from a scene; the caller activates it, which runs Awake.
    /// </summary>
    static T Deserialize<T>(string name, params (string field, object value)[] fields) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            FieldInfo info = typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info.SetValue(component, value);
        }
        return component;
    }
}
