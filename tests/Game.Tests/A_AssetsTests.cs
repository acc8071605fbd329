/*
 * Drives the asset layer end to end. Each test either builds a fresh data folder or boots the real
 * program with extra bundles appended to its manifest. It then calls AssetManager,
 * ResourceManager, the object pool, ShaderHolder and the timers, directly or through Lua snippets,
 * and reads results back with GameHost.Eval. Network cases go through a local HTTP server whose
 * replies can be held back per path, and Pump spends real time each frame so those threads can
 * finish. AssetManager's settings are static, so the constructor and Dispose reset them around
 * every test.
 */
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

public class A_AssetsTests : IDisposable
{
    // A data folder whose StreamingAssets/AssetBundle/ holds the manifest ("name hash deps..." lines)
    // and the bundles' files ("bundle/file" => text); the manifest is loaded.
    static void NewData(string[] manifest, params (string path, string text)[] files)
    {
        // Every call uses a new random folder under the temp path, which keeps manifest lines and
        // bundle files from earlier tests out of this one, since AddBundles only appends.
        Engine.Reset();
        Engine.SetDataPath(Path.Combine(Path.GetTempPath(), "a-" + Path.GetRandomFileName()));
        AddBundles(manifest, files);
        // Both calls return coroutines that Drain runs at once; Dispose runs first, so the
        // manifest load starts from a disposed AssetManager rather than one still holding an
        // earlier test's state.
        Drain(AssetManager.Dispose());
        Drain(AssetManager.LoadLocalManifest("AssetBundle"));
    }

    static void AddBundles(string[] manifest, (string path, string text)[] files)
    {
        // The manifest is appended to, not rewritten, which is how StartGame adds lines to the
        // program's own manifest. The leading newline keeps the first new line apart from an old
        // last line that lacks one; e.g. { "a h1 b", "b h1" } adds "\na h1 b\nb h1\n".
        string root = Path.Combine(Application.streamingAssetsPath, "AssetBundle");
        Directory.CreateDirectory(root);
        File.AppendAllText(Path.Combine(root, "AssetBundle"), "\n" + string.Join("\n", manifest) + "\n");
        foreach (var f in files)
        {
            // Paths may nest or climb: levels/extra/Extra.unity needs two folders, and
            // ../cfg/a1.txt in A3 lands in StreamingAssets/cfg, beside the AssetBundle folder.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, f.path)));
            File.WriteAllText(Path.Combine(root, f.path), f.text);
        }
    }

    /// <summary>
    /// Only MoveNext is called and yielded values are ignored, so a yielded wait or nested
    /// enumerator is not run; only the work done between yields happens.
    /// </summary>
    static void Drain(IEnumerator e) { while (e.MoveNext()) { } }

    // Frames with a little real time each, for work that runs on other threads (HTTP).
    static bool Pump(Func<bool> done) => Engine.RunUntil(() => { Thread.Sleep(2); return done(); }, 3000);

    // A bundle file as the server holds it: its folder zipped.
    static byte[] Pack(params (string name, string text)[] files)
    {
        var ms = new MemoryStream();
        // ToArray must come after this using block ends, because ZipArchive writes its central
        // directory when disposed; leaveOpen keeps the MemoryStream from being closed along with
        // it.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            foreach (var f in files)
                using (var w = new StreamWriter(zip.CreateEntry(f.name).Open())) w.Write(f.text);
        return ms.ToArray();
    }

    /// <summary>
    /// Lowercase hex of the MD5 digest, the form used in fileinfo lines ("name size md5"), so A2
    /// can list a packed bundle's true size and hash.
    /// </summary>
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
            // A background thread, so a server that is never disposed does not keep the test
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }
        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContext throws once Dispose closes the listener, which ends the loop and the
                // thread.
                try { c = listener.GetContext(); } catch (Exception) { return; }
                // Each request is answered on the thread pool, so a request held at its gate does
                // not stop other paths from being served meanwhile.
                ThreadPool.QueueUserWorkItem(_ => Answer(c));
            }
        }
        void Answer(HttpListenerContext c)
        {
            string path = c.Request.Url.AbsolutePath.TrimStart('/');
            byte[] body;
            ManualResetEventSlim gate;
            // Body and gate are read together under the Files lock; a path missing from Files
            // answers 404, after waiting at its gate if it has one.
            lock (Files) { Files.TryGetValue(path, out body); Gates.TryGetValue(path, out gate); }
            // Blocks this pool thread until the test sets the gate, or for at most 10 seconds,
            // after which the reply goes out anyway; ungated paths skip the wait.
            gate?.Wait(10000);
            c.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }
        public void Dispose() => listener.Close();
    }

    // The real program started on Player/Data with these bundles added to its manifest and files.
    static void StartGame(string[] manifest, params (string path, string text)[] files)
    {
        // Setup comes first and Engine.Start last, so the appended manifest lines and bundle files
        // exist before the boot scene reads them; the Extra scene's root, ExtraRoot, is what the
        // levels/extra bundle's level is checked by.
        GameHost.Setup();
        AddBundles(manifest, files);
        Engine.RegisterScene("Extra", () => new GameObject("ExtraRoot"));
        Engine.Start(Program.BootScene);
        // Waits up to 300 frames for Lua to come up, meaning LuaManager exists and its global
        // print function resolves.
        Assert.True(Engine.RunUntil(() => LuaManager.Singleton() != null && LuaManager.Singleton().GetFunction("print") != null, 300));
    }

    // Lua values (whole numbers come back as int).
    static object[] Luas(params string[] expressions) => Array.ConvertAll(expressions, Lua);
    static object Lua(string expression) => GameHost.Eval(expression);

    // The settings are process-wide: each test starts and ends with the defaults.
    public A_AssetsTests() => Dispose();
    /// <summary>
    /// These are the defaults every test relies on: no download URL, four download workers, no
    /// active variants and no default variant. A2 and the ResourceManager test change several of
    /// them.
    /// </summary>
    public void Dispose()
    {
        AssetManager.DownloadingURL = null;
        AssetManager.IgnoreHashCheck = AssetManager.ReleaseDependenciesBundle = false;
        AssetManager.UnusedBundleAutoReleaseTime = 0;
        AssetManager.DownloadWorkerCount = 4;
        AssetManager.ActiveVariants = new string[0];
        AssetManager.DefualtUrlVariant = null;
    }

    [Fact]
    public void A1_Lua_loads_bundles_objects_and_levels_and_unloads_them()
    {
        // ui depends on common, and tex.hd and tex.sd are two variants that a plain 'tex' request
        // chooses between. The fileinfo line gives ui a size of 5 and an md5, which GetBundleSize
        // and GetBundleMd5 must echo.
        StartGame(new[] { "common c1", "ui u1 common", "levels/extra e1", "tex.hd t1", "tex.sd t1" },
            ("common/font.txt", "F"), ("ui/label.txt", "hello"), ("levels/extra/Extra.unity", ""),
            ("tex.hd/x.txt", "hd"), ("tex.sd/x.txt", "sd"), ("AssetBundle.fileinfo", "ui 5 5d41402abc4b2a76b9719d911017c592\n"));
        // LoadObject and LoadLevel are asynchronous, while the Sync calls return at once. With
        // 'hd' active, 'tex' resolves to tex.hd; with no active variant, DefualtUrlVariant 'sd'
        // picks tex.sd.
        GameHost.Lua(@"
            local AM = Nirvana.AssetManager
            bundle = AM.LoadBundleSync('ui')
            count = AM.ABCount
            label = AM.LoadObjectSync('ui', 'label', nil)
            byId = AM.LoadObjectSync(Nirvana.AssetID.New('ui', 'label'), nil)
            AM.LoadObject('ui', 'label', nil, function(obj, err) async = obj end)
            AM.LoadObject('ui', 'nothing', nil, function(obj, err) missing = err end)
            AM.LoadLevel('levels/extra', 'Extra', 1, false, function(err) level = err or 'loaded' end)
            size, md5 = AM.GetBundleSize('ui'), AM.GetBundleMd5('ui')
            info = AM.GetBundleInfo('ui')
            cached, infoCount = info.IsCached, #info.CachedBundles
            AM.ActiveVariants = { 'hd' }
            hd = AM.LoadObjectSync('tex', 'x', nil)
            AM.ActiveVariants = {}
            AM.DefualtUrlVariant = 'sd'
            sd = AM.LoadObjectSync('tex', 'x', nil)");
        // Only the asynchronous results need frames: the level callback, and the error for the
        // missing asset, which comes back as a message naming it.
        Assert.True(Engine.RunUntil(() => Lua("level") != null && Lua("missing") != null, 10));
        Assert.Equal(4, Lua("count")); // with the main level's bundle and the shader bundle its gray camera loads
        Assert.Equal("hello", ((TextAsset)Lua("label")).text);
        Assert.Same(Lua("label"), Lua("async"));
        Assert.Same(Lua("label"), Lua("byId"));
        Assert.Contains("nothing", (string)Lua("missing"));
        Assert.Equal("loaded", Lua("level"));
        Assert.NotNull(GameObject.Find("ExtraRoot"));
        Assert.Equal(new object[] { 5, "5d41402abc4b2a76b9719d911017c592" }, Luas("size", "md5"));
        Assert.Equal(new object[] { true, 2 }, Luas("cached", "infoCount"));
        Assert.Equal(new[] { "hd", "sd" }, new[] { ((TextAsset)Lua("hd")).text, ((TextAsset)Lua("sd")).text });

        // With ReleaseDependenciesBundle on, the immediate unload also drops ui's dependency
        // common. The count goes from 7 (the 4 above plus levels/extra, tex.hd and tex.sd) to 5.
        // The second unload returns false because ui is already gone.
        GameHost.Lua(@"
            local AM = Nirvana.AssetManager
            AM.ReleaseDependenciesBundle = true
            first, again = AM.UnloadAsseBundleImmediate('ui'), AM.UnloadAsseBundle('ui')
            count = AM.ABCount");
        Assert.Equal(new object[] { true, false }, Luas("first", "again"));
        // Unity's == reports the destroyed asset as null, even though the Lua variable still holds
        // the reference.
        Assert.True((TextAsset)Lua("label") == null);
        Assert.Equal(5, Lua("count"));
    }

    [Fact]
    public void A2_Lua_updates_a_changed_bundle_into_the_cache_and_loads_it_from_there()
    {
        // The shipped manifest lists ui and fx at hash h1; the server's manifest moves both to h2,
        // so both count as changed.
        StartGame(new[] { "ui h1", "fx h1" }, ("ui/label.txt", "old"), ("fx/a.txt", "fx"));
        using var server = new Server();
        byte[] ui = Pack(("label.txt", "new")), fx = Pack(("a.txt", "fx2"));
        server.Files["AssetBundle"] = System.Text.Encoding.UTF8.GetBytes("levels/main 0\nui h2\nfx h2\n");
        // ui's fileinfo line carries its real size and md5, while fx's carries the literal 0123
        // instead of Md5(fx). So fx's download must fail its md5 check while ui's passes.
        server.Files["AssetBundle.fileinfo"] = System.Text.Encoding.UTF8.GetBytes($"ui {ui.Length} {Md5(ui)}\nfx {fx.Length} 0123\n");
        server.Files["ui"] = ui;
        server.Files["fx"] = fx;
        // With one download worker, the two updates run one after the other, which the
        // start/finish event order checked later depends on. SaveVersion stores the version
        // computed from the shipped manifest, so it can be compared once the remote one is loaded.
        GameHost.Lua(@"
            local AM = Nirvana.AssetManager
            AM.DownloadingURL = '" + server.Url + @"'
            AM.IgnoreHashCheck = false
            AM.DownloadWorkerCount = 1
            old = AM.LoadObjectSync('ui', 'label', nil)
            AM.SaveVersion(AM.CalculateVersion())
            events = {}
            function onStart(name) events[#events + 1] = 'start ' .. name end
            function onFinish(name) events[#events + 1] = 'finish ' .. name end
            AM.DownloadStartEvent = AM.DownloadStartEvent + onStart
            AM.DownloadFinishEvent = AM.DownloadFinishEvent + onFinish
            AM.LoadRemoteManifest('AssetBundle', function(err) manifestErr = err or 'ok' end)
            AM.LoadBundleFileInfo(function(err) infoErr = err or 'ok' end)");
        // The remote manifest and the fileinfo both come over HTTP, so Pump gives their threads
        // real time.
        Assert.True(Pump(() => Lua("manifestErr") != null && Lua("infoErr") != null));
        // IsVersionCached('ui') now asks about h2, which is not cached yet, while h1 is;
        // GetBundleSize reports the server's size, ui.Length.
        GameHost.Lua(@"
            local AM = Nirvana.AssetManager
            changed = AM.CalculateVersion() ~= AM.LoadVersion()
            size, before, shipped = AM.GetBundleSize('ui'), AM.IsVersionCached('ui'), AM.IsVersionCached('ui', 'h1')
            AM.UpdateBundle('ui', function(p) progress = p end, function(err) uiErr = err or 'ok' end)
            AM.UpdateBundle('fx', nil, function(err) fxErr = err end)");
        Assert.Equal(new object[] { "ok", "ok", true }, Luas("manifestErr", "infoErr", "changed"));
        Assert.Equal(new object[] { ui.Length, false, true }, Luas("size", "before", "shipped"));
        Assert.True(Pump(() => Lua("uiErr") != null && Lua("fxErr") != null));
        // ui was loaded from the old files earlier, so it must be unloaded before the sync load
        // can pick up the cached h2 copy with the new text. ClearCache is then expected to remove
        // the whole CachePath folder.
        GameHost.Lua(@"
            local AM = Nirvana.AssetManager
            after, fxCached = AM.IsVersionCached('ui'), AM.IsVersionCached('fx')
            unloaded = AM.UnloadAsseBundle('ui')
            text = AM.LoadObjectSync('ui', 'label', nil)
            details = AM.GetABItemDetails()
            events = table.concat(events, ',')
            cache = AM.CachePath
            AM.ClearCache()
            AM.DownloadStartEvent = AM.DownloadStartEvent - onStart
            AM.DownloadFinishEvent = AM.DownloadFinishEvent - onFinish");
        // Progress ends at exactly 1, as a whole number, when the ui download completes.
        Assert.Equal(new object[] { "ok", 1 }, Luas("uiErr", "progress"));
        Assert.Contains("md5", (string)Lua("fxErr"));
        Assert.Equal("start ui,finish ui,start fx,finish fx", Lua("events"));
        Assert.Equal(new object[] { true, false, true }, Luas("after", "fxCached", "unloaded"));
        Assert.Equal(new[] { "old", "new" }, new[] { ((TextAsset)Lua("old")).text, ((TextAsset)Lua("text")).text });
        Assert.Contains("ui cache", (string)Lua("details"));
        Assert.False(Directory.Exists((string)Lua("cache")));
    }

    [Fact]
    public void A3_Lua_reads_and_finds_files_under_StreamingAssets()
    {
        // The files climb out of AssetBundle into StreamingAssets/cfg. a2.txt is written before
        // a1.txt, so the expected cfg/a1.txt shows that FindFileStartWith does not simply follow
        // creation order.
        StartGame(new string[0], ("../cfg/a2.txt", "two"), ("../cfg/a1.txt", "one"), ("../cfg/b.txt", "b"));
        GameHost.Lua(@"
            local SA = Nirvana.StreamingAssets
            exists, missing = SA.Existed('cfg/a1.txt'), SA.Existed('cfg/none.txt')
            bytes, found = SA.ReadAllBytes('cfg/a2.txt'), SA.FindFileStartWith('cfg/a')
            path, offset = SA.GetPhysicPath('cfg/b.txt'), SA.FileByteOffset");
        Assert.Equal(new object[] { true, false }, Luas("exists", "missing"));
        Assert.Equal(new object[] { "two", "cfg/a1.txt" }, Luas("bytes", "found"));
        Assert.Equal("b", File.ReadAllText((string)Lua("path")));
        Assert.Equal(0, Lua("offset"));
    }

    [Fact]
    public void A4_Lua_ResourceManagerToLua_loads_objects_game_objects_and_levels()
    {
        StartGame(new[] { "ui/hero h1", "levels/extra e1" }, ("ui/hero/hero.prefab", ""), ("levels/extra/Extra.unity", ""));
        // The level replaces the main level: the managers stay, as the game's scripts keep them.
        foreach (MonoBehaviour m in new MonoBehaviour[] { GameManager.Singleton(), LuaManager.Singleton(), ResourceManager.Singleton() })
            UnityEngine.Object.DontDestroyOnLoad(m);
        // The trailing number on the GameObject loads picks the result: with 1 a new instance
        // named hero is made, with 0 the handle points at the loaded prefab itself, as the Handle
        // checks below show. Failed entries in the multi loads come back as nil or as a 0 handle.
        GameHost.Lua(@"
            local R = CALNORIX.ResourceManagerToLua
            R.LoadObject('ui/hero', function(o) obj = o end)
            R.LoadGameObject('ui/hero', function(h) copy = h end, 1)
            R.LoadGameObjectByAssetBundleNameFree('ui/hero', 'hero', function(h) raw = h end, 0)
            R.LoadMutiObject({ 'ui/hero', 'ui/none' }, function(objs) m1, m2 = objs[1], objs[2] or 'none' end)
            R.LoadMutiGameObjectFree({ 'ui/hero', 'ui/none' }, function(hs) handles = hs end, 1)
            sync = R.LoadGameObjectSync('ui/hero', 0)
            syncObj = R.LoadObjectSyncByAssetBundleName('ui/hero', 'hero')
            R.LoadLevel('Extra', function() level = true end)
            R.UnloadUnusedAssets()
            editor, full = CALNORIX.RunTimeDetails.IsEditor, CALNORIX.RunTimeDetails.FullResPlayer()");
        // The loads run asynchronously, so this waits up to 30 frames for the level, the handle
        // list and the second multi-object result.
        Assert.True(Engine.RunUntil(() => Lua("level") != null && Lua("handles") != null && Lua("m2") != null, 30));
        var prefab = (GameObject)Lua("syncObj");
        Assert.Same(prefab, Lua("obj"));
        Assert.Same(prefab, Lua("m1"));
        Assert.Equal("none", Lua("m2"));
        // Handles returned to Lua are ints in LuaObjectPool; this turns one back into its
        // GameObject.
        GameObject Handle(string name) => WelveZo.LuaObjectPool.singleton().GetGameObject(Convert.ToInt32(Lua(name)));
        Assert.Same(prefab, Handle("raw"));
        Assert.Same(prefab, Handle("sync"));
        Assert.NotSame(prefab, Handle("copy"));
        Assert.Equal("hero", Handle("copy").name);
        Assert.Equal(new object[] { 2, 0 }, Luas("#handles", "handles[2]"));
        Assert.NotNull(GameObject.Find("ExtraRoot"));
        Assert.Equal(new object[] { false, false }, Luas("editor", "full"));
    }

    [Fact]
    public void ResourceManager_caps_its_queues_lets_free_loads_wait_and_frees_a_slot_on_timeout()
    {
        // slow1 to slow3 have no local files, so they come from the server, which holds each one
        // until its gate is set; a and b have local files.
        NewData(new[] { "slow1 h1", "slow2 h1", "slow3 h1", "a h1", "b h1" }, ("a/x.txt", "a"), ("b/x.txt", "b"));
        Engine.RegisterScene("Main", () => new GameObject("Main", typeof(ResourceManager)));
        Engine.Start("Main");
        ResourceManager rm = ResourceManager.Singleton();
        void Set(string field, object value) => typeof(ResourceManager).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(rm, value);
        // The private limits are set by reflection: one normal load and one free load at a time,
        // with a timeout of 0, under which the held slow1 keeps its slot for the whole first
        // phase.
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
        // Thirty frames with real sleeps, used where nothing may complete: Assert.False on it
        // means the callback count never grew.
        bool Frames(Func<bool> done) => Engine.RunUntil(() => { Thread.Sleep(2); return done(); }, 30);

        // One normal load at a time; free loads wait until no normal load runs, then go one at a time.
        Load("slow1", false);
        Load("a", false);
        Load("slow2", true);
        Load("b", true);
        // Nothing finishes while slow1 is held: a waits for the single normal slot, and the free
        // loads wait because a normal load is still running.
        Assert.False(Frames(() => order.Count > 0));
        server.Gates["slow1"].Set();
        Assert.True(Pump(() => order.Count == 2));
        // After slow1 and a finish, slow2 takes the one free slot and is held at its gate, so b,
        // queued behind it, cannot finish either.
        Assert.False(Frames(() => order.Count > 2));
        Assert.Equal(new[] { "slow1", "a" }, order);
        server.Gates["slow2"].Set();
        Assert.True(Pump(() => order.Count == 4));
        Assert.Equal(new[] { "slow1", "a", "slow2", "b" }, order);

        // A load that outlasts the timeout frees its slot and still calls back when it ends.
        order.Clear();
        // With a 0.2 s timeout, the held slow3 gives up its slot, letting a run and finish first;
        // slow3's callback still comes once its gate opens, giving the order a, slow3.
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
        StartGame(new[] { "actors h1" }, ("actors/hero.prefab", ""));
        GameHost.Lua("G = CALNORIX.GameObjectPoolToLua G.RegisterPoolByAssetBundleName('actors', 'hero', function(e) reg = e or 'ok' end)");
        GameHost.Lua("G.SetPoolStrategyByAssetBundleName('actors', 'hero', CALNORIX.GameObjectPool.PoolStrategy.New(1, 0, 2))");
        GameHost.Lua("G.GetByAssetBundleNameSmart('actors', 'hero', function(h) handle = h end)");
        // Registration and the smart get are asynchronous, so the handle is awaited for up to 30
        // frames.
        Assert.True(Engine.RunUntil(() => Lua("handle") != null, 30));
        Assert.Equal("ok", Lua("reg"));
        GameObject got = WelveZo.LuaObjectPool.singleton().GetGameObject(Convert.ToInt32(Lua("handle")));
        Assert.Equal("hero", got.name);
        Assert.Same(ResidentObjectManager.Singleton().transform, got.transform.parent);

        // Release deactivates the object rather than destroying it, and the next get hands back
        // that same object. After a second release it is destroyed within 31 frames under the
        // strategy set above.
        GameHost.Lua("G.Release(handle)");
        Assert.False(got.activeSelf);
        GameHost.Lua("again = G.GetByAssetBundleName('actors', 'hero')");
        Assert.Same(got, WelveZo.LuaObjectPool.singleton().GetGameObject(Convert.ToInt32(Lua("again"))));
        GameHost.Lua("G.Release(again)");
        Engine.Run(31);
        Assert.True(got == null);

        // After unregistering, a get still returns a nonzero handle at first; only after 61 more
        // frames does it give 0.
        GameHost.Lua("G.UnregisterPoolByAssetBundleName('actors', 'hero')");
        Assert.NotEqual(0L, Convert.ToInt64(Lua("G.GetByAssetBundleName('actors', 'hero')")));
        Engine.Run(61);
        Assert.Equal(0L, Convert.ToInt64(Lua("G.GetByAssetBundleName('actors', 'hero')")));
    }

    [Fact]
    public void A6_ShaderHolder_finds_shaders_in_the_shader_bundle_by_its_map_else_with_Shader_Find()
    {
        NewData(new[] { "shaders h1" }, ("shaders/bloom.shader", "Shader \"Crystal/PostEffectBloom\" { }"),
            ("shaders/ShaderBundleMap.json", "{\"data\":[{\"assetName\":\"bloom\",\"shaderName\":\"Crystal/PostEffectBloom\"}]}"));
        Engine.Start("none");
        CALNORIX.ShaderHolder holder = CALNORIX.ShaderHolder.Singleton();
        holder.Clean();
        Shader included = Shader.Include("Unlit/Color");
        // A mapped name returns the very shader LoadObjectSync gets from the bundle. A name not in
        // the map falls back to Shader.Find, which sees the included Unlit/Color, and an unknown
        // name gives null.
        Shader bloom = holder.Find("Crystal/PostEffectBloom");
        Assert.Equal("Crystal/PostEffectBloom", bloom.name);
        Assert.Same(AssetManager.LoadObjectSync("shaders", "bloom", typeof(Shader)), bloom);
        Assert.Same(included, holder.Find("Unlit/Color"));
        Assert.Null(holder.Find("Missing/Shader"));

        // A shader bundle without its map: names are looked up with Shader.Find.
        NewData(new[] { "shaders h1" }, ("shaders/bloom.shader", "Shader \"Crystal/PostEffectBloom\" { }"));
        Engine.Start("none");
        holder.Clean();
        Assert.Same(Shader.Include("Unlit/Color"), holder.Find("Unlit/Color"));
    }

    [Fact]
    public void Unused_bundles_are_released_after_the_auto_release_time_unless_resident_or_needed()
    {
        // a depends on b, and r1 matches the resident prefix r added below.
        NewData(new[] { "a h1 b", "b h1", "r1 h1" }, ("a/x.txt", "a"), ("b/x.txt", "b"), ("r1/x.txt", "r"));
        Engine.Start("none");
        AssetManager.AddResidentBundlePrefix("r");
        AssetManager.LoadBundleSync("a");
        AssetManager.LoadBundleSync("r1");
        AssetManager.UnusedBundleAutoReleaseTime = 1;
        // Reloading a after 20 frames restarts the one-second release clock for a, and, as the
        // count of 3 at frame 40 shows, for b too. Twenty frames later both are released, leaving
        // only the resident r1.
        Engine.Run(20);
        AssetManager.LoadBundleSync("a");
        Engine.Run(20);
        Assert.Equal(3, AssetManager.ABCount);
        Engine.Run(20);
        Assert.Equal(1, AssetManager.ABCount);
        Assert.StartsWith("r1 local", AssetManager.GetABItemDetails());
    }

    [Fact]
    public void Timers_fire_when_due_and_never_after_dispose_or_with_a_zero_interval()
    {
        Engine.Reset();
        Engine.Start("none");
        int once = 0, every = 0, never = 0;
        // In the first 30 frames the 0.5 s delay fires once and the 1 s repeat fires once, while
        // the disposed delay and the zero-interval repeat never fire. After 60 frames the repeat
        // has fired twice, and once disposed it adds nothing over the next 60.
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
