using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using CALNORIX;
using Nirvana;
using UnityEngine;
using Xunit;
using Timer = CALNORIX.Timer;

public class A_AssetsTests
{
    // A data folder whose StreamingAssets/AssetBundle/ holds the manifest and the bundles given as
    // "bundle/file" => text; the manifest line of each bundle is "name hash deps...".
    static string NewData(string[] manifest, params (string path, string text)[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "a-" + Path.GetRandomFileName());
        Engine.Reset();
        Engine.SetDataPath(dir);
        string root = Path.Combine(Application.streamingAssetsPath, "AssetBundle");
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "AssetBundle"), string.Join("\n", manifest));
        foreach (var f in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, f.path)));
            File.WriteAllText(Path.Combine(root, f.path), f.text);
        }
        Drain(AssetManager.Dispose());
        Drain(AssetManager.LoadLocalManifest("AssetBundle"));
        return dir;
    }

    static void Drain(IEnumerator e) { while (e.MoveNext()) { } }

    // Frames with a little real time each, for work that runs on other threads (HTTP).
    static bool Pump(Func<bool> done) => Engine.RunUntil(() => { Thread.Sleep(2); return done(); }, 3000);

    // A bundle file as the server holds it: its folder zipped.
    static byte[] Pack(params (string name, string text)[] files)
    {
        var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            foreach (var f in files)
                using (var w = new StreamWriter(zip.CreateEntry(f.name).Open())) w.Write(f.text);
        return ms.ToArray();
    }

    static string Md5(byte[] data) => Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();

    // Serves fixed paths on 127.0.0.1 until disposed; unknown paths answer 404; a gated path answers
    // once its gate is set.
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly Dictionary<string, ManualResetEventSlim> Gates = new Dictionary<string, ManualResetEventSlim>();
        public readonly string Url;
        public Server()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }
        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(c));
            }
        }
        void Answer(HttpListenerContext c)
        {
            string path = c.Request.Url.AbsolutePath.TrimStart('/');
            byte[] body;
            ManualResetEventSlim gate;
            lock (Files) { Files.TryGetValue(path, out body); Gates.TryGetValue(path, out gate); }
            gate?.Wait(10000);
            c.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }
        public void Dispose() => listener.Close();
    }

    static GameObject Scene(params Type[] managers)
    {
        var go = new GameObject("Main");
        foreach (Type t in managers) go.AddComponent(t);
        return go;
    }

    [Fact]
    public void A2_UpdateBundle_fetches_a_changed_bundle_into_the_cache_and_loads_it_from_there()
    {
        NewData(new[] { "ui h1", "fx h1" }, ("ui/label.txt", "old"), ("fx/a.txt", "fx"));
        Engine.Start("none");
        Assert.Equal("old", ((TextAsset)AssetManager.LoadObjectSync("ui", "label", typeof(TextAsset))).text);

        using var server = new Server();
        byte[] ui = Pack(("label.txt", "new")), fx = Pack(("a.txt", "fx2"));
        server.Files["AssetBundle"] = System.Text.Encoding.UTF8.GetBytes("ui h2\nfx h2\n");
        server.Files["AssetBundle.fileinfo"] = System.Text.Encoding.UTF8.GetBytes($"ui {ui.Length} {Md5(ui)}\nfx {fx.Length} 0123\n");
        server.Files["ui"] = ui;
        server.Files["fx"] = fx;
        AssetManager.DownloadingURL = server.Url;
        string oldVersion = AssetManager.CalculateVersion();
        string manifestError = "pending", infoError = "pending";
        AssetManager.LoadRemoteManifest("AssetBundle", e => manifestError = e);
        AssetManager.LoadBundleFileInfo(e => infoError = e);
        Assert.True(Pump(() => manifestError != "pending" && infoError != "pending"));
        Assert.Null(manifestError);
        Assert.NotEqual(oldVersion, AssetManager.CalculateVersion());
        Assert.Equal(ui.Length, AssetManager.GetBundleSize("ui"));
        Assert.False(AssetManager.IsVersionCached("ui"));
        Assert.True(AssetManager.IsVersionCached("ui", "h1"));
        Assert.Equal(new[] { "ui" }, AssetManager.GetBundleInfo("ui").UnCachedBundles);

        var events = new List<string>();
        var progress = new List<float>();
        AssetManager.DownloadStartEvent += n => events.Add("start " + n);
        AssetManager.DownloadFinishEvent += n => events.Add("finish " + n);
        string uiError = "pending";
        AssetManager.UpdateBundle("ui", p => progress.Add(p), e => uiError = e);
        WaitUpdateAssetBundle fxWait = AssetManager.UpdateBundle("fx");
        Assert.Equal(new[] { "ui" }, AssetManager.GetBundleInfo("ui").DownloadingBundles);
        Assert.True(Pump(() => uiError != "pending" && !fxWait.keepWaiting));
        Assert.Null(uiError);
        Assert.Equal(1f, progress[progress.Count - 1]);
        Assert.Contains("md5", fxWait.Error);
        Assert.Contains("start ui", events);
        Assert.Contains("finish fx", events);
        Assert.True(AssetManager.IsVersionCached("ui"));
        Assert.False(AssetManager.IsVersionCached("fx"));

        Assert.True(AssetManager.UnloadAsseBundle("ui"));
        Assert.Equal("new", ((TextAsset)AssetManager.LoadObjectSync("ui", "label", typeof(TextAsset))).text);
        Assert.StartsWith("ui cache", AssetManager.GetABItemDetails());
        AssetManager.ClearCache();
        Assert.False(Directory.Exists(AssetManager.CachePath));
    }

    [Fact]
    public void ResourceManager_caps_its_queues_lets_free_loads_wait_and_frees_a_slot_on_timeout()
    {
        NewData(new[] { "slow1 h1", "slow2 h1", "slow3 h1", "a h1", "b h1" }, ("a/x.txt", "a"), ("b/x.txt", "b"));
        Engine.RegisterScene("Main", () => Scene(typeof(ResourceManager)));
        Engine.Start("Main");
        ResourceManager rm = ResourceManager.Singleton();
        void Set(string field, object value) => typeof(ResourceManager).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(rm, value);
        Set("normalLoadMaxCount", 1);
        Set("freeLoadMaxCount", 1);
        Set("loadCancelTimeOut", 0f);
        using var server = new Server();
        for (int i = 1; i <= 3; i++)
        {
            server.Files["slow" + i] = Pack(("x.txt", "slow" + i));
            server.Gates["slow" + i] = new ManualResetEventSlim();
        }
        AssetManager.DownloadingURL = server.Url;
        var order = new List<string>();
        void Load(string bundle, bool free) => rm.LoadObject(new AssetID(bundle, "x"), o => order.Add(((TextAsset)o).text), free);
        bool Frames(Func<bool> done) => Engine.RunUntil(() => { Thread.Sleep(2); return done(); }, 30);

        // One normal load at a time; free loads wait until no normal load runs, then go one at a time.
        Load("slow1", false);
        Load("a", false);
        Load("slow2", true);
        Load("b", true);
        Assert.False(Frames(() => order.Count > 0));
        server.Gates["slow1"].Set();
        Assert.True(Pump(() => order.Count == 2));
        Assert.False(Frames(() => order.Count > 2));
        Assert.Equal(new[] { "slow1", "a" }, order);
        server.Gates["slow2"].Set();
        Assert.True(Pump(() => order.Count == 4));
        Assert.Equal(new[] { "slow1", "a", "slow2", "b" }, order);

        // A load that outlasts the timeout frees its slot and still calls back when it ends.
        order.Clear();
        Set("loadCancelTimeOut", 0.2f);
        Load("slow3", false);
        Load("a", false);
        Assert.True(Pump(() => order.Count == 1));
        server.Gates["slow3"].Set();
        Assert.True(Pump(() => order.Count == 2));
        Assert.Equal(new[] { "a", "slow3" }, order);
    }

    [Fact]
    public void A5_GameObjectPool_hands_out_caches_and_releases_pooled_objects_on_its_timers()
    {
        NewData(new[] { "actors h1" }, ("actors/hero.prefab", ""));
        Engine.RegisterScene("Main", () => Scene(typeof(ResourceManager), typeof(ResidentObjectManager), typeof(GameObjectPool)));
        Engine.Start("Main");
        GameObjectPool pool = GameObjectPool.Singleton();
        var id = new AssetID("actors", "hero");
        string registered = null;
        GameObject got = null;
        pool.RegisterPool(id, true, e => registered = e ?? "ok");
        pool.SetPoolStrategy(id, new GameObjectPool.PoolStrategy(1, 0, 2));
        pool.Get(id, go => got = go);
        Assert.True(Engine.RunUntil(() => got != null, 30));
        Assert.Equal("ok", registered);
        Assert.Equal("hero", got.name);
        Assert.Same(ResidentObjectManager.Singleton().transform, got.transform.parent);

        pool.Release(got);
        Assert.False(got.activeSelf);
        Assert.Same(got, pool.Get(id));
        pool.Release(got);
        Engine.Run(31);
        Assert.True(got == null);

        pool.UnregisterPool(id);
        Assert.NotNull(pool.Get(id));
        Engine.Run(61);
        Assert.Null(pool.Get(id));
    }

    [Fact]
    public void Timers_fire_when_due_and_never_after_dispose_or_with_a_zero_interval()
    {
        Engine.Reset();
        Engine.Start("none");
        int once = 0, every = 0, never = 0;
        Timer.Delay(0.5f, () => once++);
        Timer.Delay(0.1f, () => never++).Dispose();
        RepeatedTimer.Repeat(0, () => never++);
        RepeatedTimer repeat = RepeatedTimer.Repeat(1, () => every++);
        Engine.Run(30);
        Assert.Equal((1, 1, 0), (once, every, never));
        Engine.Run(30);
        repeat.Dispose();
        Engine.Run(60);
        Assert.Equal((1, 2, 0), (once, every, never));
    }
}
