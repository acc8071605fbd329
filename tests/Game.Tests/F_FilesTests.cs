using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using CALNORIX;
using CALNORIX.OldPrjAdapter;
using LuaInterface;
using UnityEngine;
using Xunit;

public class F_FilesTests
{
    [Fact]
    public void F1_FileToolToLua_writes_reads_moves_and_removes_files()
    {
        GameHost.Start();
        string dir = NewDir("f1");
        // file and copy sit in folders that do not exist yet. The asserts show that WriteFile and
        // MoveFile create them.
        SetGlobals(("dir", dir), ("file", Path.Combine(dir, "a", "data.bin")), ("copy", Path.Combine(dir, "b", "copy.bin")));
        // Lua's decimal escapes make '\1\2\3' the three bytes 1, 2 and 3.
        GameHost.Lua(@"F = CALNORIX.FileToolToLua F.WriteFile(file, '\1\2\3')");
        Assert.Equal(true, GameHost.Eval("F.IsExitFile(file)"));
        Assert.Equal(new byte[] { 1, 2, 3 }, Bytes("F.ReadFile(file)"));

        GameHost.Lua("F.MoveFile(file, copy)");
        Assert.Equal(new byte[] { 1, 2, 3 }, Bytes("F.ReadFile(copy)"));

        GameHost.Lua("F.RemoveFile(file)");
        Assert.Equal(false, GameHost.Eval("F.IsExitFile(file)"));
        // Reading a removed file gives nil and logs an error, which is why LoggingLua is used
        // here.
        Assert.Null(LoggingLua("return F.ReadFile(file)"));

        GameHost.Lua("F.DeleteFloder(dir)");
        // DeleteFloder removes the folder together with everything in it.
        Assert.False(Directory.Exists(dir));
    }

    /// <summary>
    /// Only builds a unique path under the temp folder; nothing is created.
    /// </summary>
    static string NewDir(string tag) => Path.Combine(Path.GetTempPath(), tag + "-" + Path.GetRandomFileName());
    /// <summary>
    /// Lower-case hex. The downloader test upper-cases it for its cache name.
    /// </summary>
    static string Md5(byte[] data) => Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();

    // Sets Lua globals to C# values: a string or byte[] as a Lua string, any other object as a userdata.
    static void SetGlobals(params (string name, object value)[] globals)
    {
        GameHost.Lua("function __set(k, v) _G[k] = v end");
        LuaFunction set = LuaManager.Singleton().GetFunction("__set");
        // Going through a LuaFunction call lets the binding convert each value. Redefining __set
        // on every call does no harm.
        foreach (var (name, value) in globals) set.Call(name, value);
    }

    // Runs a chunk whose bound calls log an error on their way (which GameHost.Lua would fail on) and gives its
    // first result; a Lua error still fails the test.
    static object LoggingLua(string chunk)
    {
        // Wrapping the chunk in a named function lets it be called through a handle and its first
        // return value taken.
        GameHost.Lua("function __logging() " + chunk + " end");
        return LuaManager.Singleton().GetFunction("__logging").SingleReturnCall();
    }

    // The bytes of the Lua string that the expression gives (null for nil), read back as hex digits.
    static byte[] Bytes(string expression) => GameHost.Eval("(function(s) return s and (s:gsub('.', function(c) " +
        "return ('%02x'):format(c:byte()) end)) end)(" + expression + ")") is string hex ? Convert.FromHexString(hex) : null;

    // The Lua expressions' values joined by '|'.
    static object All(string expressions) => GameHost.Eval("table.concat({" + expressions + "}, '|')");

    // Runs frames with a short real pause each, so that work on other threads (HTTP, sockets) can answer.
    static bool Run(Func<bool> done, int frames = 600)
    {
        // With the default of 600 frames, this sleeps about 3 s in total. done is checked once
        // more after the loop so the last step counts.
        for (int i = 0; i < frames && !done(); i++) { Engine.Step(); Thread.Sleep(5); }
        return done();
    }

    static int FreePort()
    {
        // Port 0 lets the OS pick a free port, which is released at once for the caller. F3 also
        // uses such a port as one with no listener.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    // An HTTP server on 127.0.0.1 that answers each request with the handler on a pool thread.
    sealed class LocalHttp : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";
        public LocalHttp(Action<HttpListenerContext> handle)
        {
            m_Listener.Prefixes.Add(Url);
            m_Listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c;
                    // GetContext throws once Dispose closes the listener, which ends this loop and
                    // the thread.
                    try { c = m_Listener.GetContext(); } catch (Exception) { return; }
                    // Each request runs on a pool thread, so F3's /slow handler, which sleeps 3 s,
                    // does not hold up the others. Response.Close sends the reply, and any
                    // exception is swallowed.
                    ThreadPool.QueueUserWorkItem(_ => { try { handle(c); c.Response.Close(); } catch (Exception) { } });
                }
            }) { IsBackground = true }.Start();
        }
        public static byte[] Body(HttpListenerContext c) { var ms = new MemoryStream(); c.Request.InputStream.CopyTo(ms); return ms.ToArray(); }
        public void Dispose() { m_Listener.Close(); }
    }

    [Fact]
    public void F2_ZipTool_round_trips_bzip2_gzip_and_a_zipped_folder_unzipped_with_progress()
    {
        GameHost.Start();
        // 12 characters repeated 500 times gives 6000 bytes of highly compressible text.
        byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("packed text ", 500)));
        string root = NewDir("f2"), src = Path.Combine(root, "src"), dest = Path.Combine(root, "out");
        SetGlobals(("data", data), ("root", root), ("src", src));
        GameHost.Lua("Z = CALNORIX.ZipToolToLua");
        Assert.Equal(data, Bytes("Z.BZip2Decompress(Z.Bzip2Compress(data))"));
        Assert.Equal(data, Bytes("Z.GzipDecompress(Z.GZipCompress(data))"));

        Directory.CreateDirectory(Path.Combine(src, "sub"));
        File.WriteAllBytes(Path.Combine(src, "a.txt"), data);
        File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "inner");
        // Writes root/pack.zip and returns its size, its md5 and the total of the packed files.
        ZipTool.ZipInfo info = ZipTool.ZipDirectory(src, root, "pack");
        string zip = Path.Combine(root, "pack.zip");
        Assert.Equal(new FileInfo(zip).Length, info.Size);
        Assert.Equal(Md5(File.ReadAllBytes(zip)), info.Md5);
        // NopatchSize is the sum of the uncompressed file sizes: 6000 for a.txt plus 5 for
        // "inner".
        Assert.Equal(data.Length + 5, info.NopatchSize);

        var progress = new List<float>();
        string error = null;
        // Progress and completion are reported over later frames. An empty error string means
        // success.
        ZipTool.UnZipFile(zip, dest, p => progress.Add(p), e => error = e, 1);
        Assert.True(Run(() => error != null));
        Assert.Equal("", error);
        // Progress runs from 0 to 1 with steps in between.
        Assert.Equal(new[] { 0f, 1f }, new[] { progress.First(), progress.Last() });
        Assert.True(progress.Count > 2);
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(dest, "a.txt")));
        Assert.Equal("inner", File.ReadAllText(Path.Combine(dest, "sub", "b.txt")));
        Assert.True(ZipTool.UnZipFileSync(zip, Path.Combine(root, "sync")));
        Assert.Equal("inner", File.ReadAllText(Path.Combine(root, "sync", "sub", "b.txt")));
        // Given a trailing separator, CompressFile writes the zip next to the folder as src.zip.
        Assert.True(ZipTool.CompressFile(src + Path.DirectorySeparatorChar));
        Assert.True(File.Exists(src + ".zip"));

        GameHost.Lua("Z.CreateZipFile(root .. '/fast.zip', src) Z.ExtractZip(root .. '/fast.zip', root .. '/fast')");
        Assert.Equal("inner", File.ReadAllText(Path.Combine(root, "fast", "sub", "b.txt")));
    }

    [Fact]
    public void F2_UnZipFile_reports_a_missing_zip_and_an_entry_leaving_the_target_folder()
    {
        Engine.Reset();
        Engine.Start("none");
        string root = NewDir("f2e"), zip = Path.Combine(root, "evil.zip"), error = null;
        // A missing zip is reported at once, without running any frames.
        ZipTool.UnZipFile(zip, root, null, e => error = e);
        Assert.StartsWith("Zip file not Exit", error);

        Directory.CreateDirectory(root);
        using (var s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zip)))
        {
            // The entry's ../ points above the target folder.
            s.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("../escaped.txt"));
            s.Write(new byte[] { 1 }, 0, 1);
        }
        error = null;
        ZipTool.UnZipFile(zip, Path.Combine(root, "out"), null, e => error = e);
        Assert.True(Run(() => error != null));
        Assert.Contains("outside the target directory", error);
        // The escaping entry is reported and never written outside the target.
        Assert.False(File.Exists(Path.Combine(root, "escaped.txt")));

        // Garbage content makes the archive reader throw, and the exception's type name ends up in
        // the error.
        File.WriteAllText(zip, "not a zip archive");
        error = null;
        ZipTool.UnZipFile(zip, Path.Combine(root, "out"), null, e => error = e);
        Assert.True(Run(() => error != null));
        Assert.Contains("ZipException", error);
    }

    [Fact]
    public void F3_WWWToolToLua_and_HttpRequester_answer_Lua_from_a_local_server()
    {
        // on(k) returns a callback that records its key and up to five arguments in calls; count
        // gives how many callbacks have run.
        GameHost.Start("calls = {} function on(k) return function(a, b, c, d, e) calls[#calls + 1] = {k, a, b, c, d, e} end end " +
            "function count() return #calls end");
        byte[] put = null;
        string form = null;
        using var server = new LocalHttp(c =>
        {
            // Routes by path: /slow sleeps 3 s, /missing answers 404 with a body, /broken answers
            // 500, GET echoes its query, PUT keeps its body, and any other method keeps its body
            // as form text.
            if (c.Request.Url.AbsolutePath == "/slow") Thread.Sleep(3000);
            else if (c.Request.Url.AbsolutePath == "/missing") { c.Response.StatusCode = 404; c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("no such file")); }
            else if (c.Request.Url.AbsolutePath == "/broken") c.Response.StatusCode = 500;
            else if (c.Request.HttpMethod == "GET") c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("got " + c.Request.Url.Query));
            else if (c.Request.HttpMethod == "PUT") put = LocalHttp.Body(c);
            else form = Encoding.UTF8.GetString(LocalHttp.Body(c));
        });
        LuaManager lua = LuaManager.Singleton();
        LuaFunction count = lua.GetFunction("count");
        string save = Path.Combine(NewDir("f3"), "got.bin");
        // refused points at a freshly released port, so the connection fails.
        SetGlobals(("url", server.Url), ("save", save), ("refused", "http://127.0.0.1:" + FreePort() + "/none"));
        GameHost.Lua(@"local W = CALNORIX.WWWToolToLua
            W.DownLoad(url .. 'file?a=1', save, on('down'), on('fail'))
            W.UpLoadData(url .. 'up', '\9\8\7', on('up'), on('fail'))
            W.SendForm(url .. 'form', 'name=value', on('form'), on('fail'))
            W.DownLoad(refused, save, on('down'), on('refused'))
            W.DownLoad(url .. 'missing', save .. '.missing', on('down'), on('missing'))
            W.UpLoadData(url .. 'broken', '\1', on('up'), on('broken'))");
        // Six requests were made, so six callbacks are expected whichever way each one goes.
        Assert.True(Run(() => Convert.ToInt64(count.SingleReturnCall()) == 6));
        // The 404 and the 500 each reach their own error callback.
        Assert.Equal(2, GameHost.Num("(function() local n = 0 for _, c in ipairs(calls) do if c[1] == 'missing' or c[1] == 'broken' then n = n + 1 end end return n end)()"));
        // The body of the 404 is not saved to disk.
        Assert.False(File.Exists(save + ".missing"));
        Assert.Equal("got ?a=1", File.ReadAllText(save));
        // The down callback's first argument is the downloaded text.
        Assert.Equal("got ?a=1", GameHost.Eval("(function() for _, c in ipairs(calls) do if c[1] == 'down' then return c[2] .. '' end end end)()"));
        Assert.Equal(false, GameHost.Eval("(function() for _, c in ipairs(calls) do if c[1] == 'fail' then return true end end return false end)()"));
        Assert.Equal(new byte[] { 9, 8, 7 }, put);
        Assert.Contains("name=value", form);

        // The requester's callback passes the tag as its second argument, then the body, its
        // length and the id that addRequest returned. Reply reads these as c[3] to c[6].
        GameHost.Lua(@"requester = CALNORIX.OldPrjAdapter.HttpRequester.create()
            requester:setCallback(on('http'))
            get, slow = requester:addRequest(url .. 'get?q=2', 'g', 0), requester:addRequest(url .. 'slow', 's', 1)
            local fields = UnityEngine.WWWForm.New()
            fields:AddField('k', 'v w')
            post = requester:addPostRequest(url .. 'post', 'p', 0, fields)");
        // Three more callbacks, on top of the first six, make 9.
        Assert.True(Run(() => Convert.ToInt64(count.SingleReturnCall()) == 9));
        // WWWForm encodes the space in 'v w' as '+'.
        Assert.Equal("k=v+w", form);
        string Reply(string arg) => (string)GameHost.Eval("(function() for _, c in ipairs(calls) do if c[3] == '" + arg + "' then return c[4] .. '|' .. c[5] .. '|' .. c[6] end end end)()");
        // The body "got ?q=2" is 8 bytes, so its length field is 8.
        Assert.Equal("got ?q=2|8|" + GameHost.Eval("get"), Reply("g"));
        Assert.Equal("|0|" + GameHost.Eval("post"), Reply("p"));
        // The request added with 1 answers with an empty body of length 0 and logs an error that
        // ends in its URL.
        Assert.Equal("|0|" + GameHost.Eval("slow"), Reply("s"));
        Assert.Contains(GameHost.Errors, e => e.StartsWith("HttpRequester::Request error!!") && e.EndsWith("/slow"));
        GameHost.Lua("requester:release()");
    }

    [Fact]
    public void F3_FileDownloader_resumes_a_partial_download_and_refuses_a_wrong_md5()
    {
        Engine.Reset();
        string root = NewDir("f3d");
        // Set before Start so that persistentDataPath, and with it the download cache, lies under
        // root.
        Engine.SetDataPath(root);
        Engine.Start("none");
        byte[] blob = new byte[300000];
        new System.Random(7).NextBytes(blob);
        var ranges = new List<string>();
        using var server = new LocalHttp(c =>
        {
            string range = c.Request.Headers["Range"];
            // A Range header of "bytes=N-" loses its six-character prefix and trailing dash,
            // leaving N; with no header the start is 0.
            int from = range == null ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
            // HEAD only reports the size and is not recorded in ranges.
            if (c.Request.HttpMethod == "HEAD") { c.Response.ContentLength64 = blob.Length; return; }
            lock (ranges) ranges.Add(range);
            // A partial reply is a 206 with, for example, "bytes 100000-299999/300000".
            if (from > 0) { c.Response.StatusCode = 206; c.Response.AddHeader("Content-Range", "bytes " + from + "-" + (blob.Length - 1) + "/" + blob.Length); }
            c.Response.ContentLength64 = blob.Length - from;
            c.Response.OutputStream.Write(blob, from, blob.Length - from);
        });
        string md5 = Md5(blob).ToUpperInvariant(), target = Path.Combine(root, "files", "blob.bin"), error = null;
        string cache = Path.Combine(Application.persistentDataPath, "DownloadCache");
        Directory.CreateDirectory(cache);
        File.WriteAllBytes(Path.Combine(cache, "blob.bin-" + md5 + ".temp"), blob.Take(100000).ToArray());
        var details = new FileDownloader.ProcessDetails();
        FileDownloader.DownloadFile(new FileDownloader.Request { url = server.Url + "blob", localPath = target, md5 = md5, proccessData = details, onComplete = e => error = e });
        Assert.True(Run(() => error != null));
        Assert.Equal("", error);
        Assert.Equal(blob, File.ReadAllBytes(target));
        // A single GET from byte 100000 shows that the downloader resumed from the cached part.
        Assert.Equal(new[] { "bytes=100000-" }, ranges);
        Assert.Equal(1f, details.progress);

        string other = Path.Combine(root, "files", "other.bin");
        error = null;
        FileDownloader.DownloadFile(new FileDownloader.Request { url = server.Url + "blob", localPath = other, md5 = new string('0', 32), onComplete = e => error = e });
        Assert.True(Run(() => error != null));
        Assert.Equal("Download file md5 verify failed", error);
        // A file that fails verification is not left at localPath.
        Assert.False(File.Exists(other));
    }

    [Fact]
    public void F4_MsgHandler_message_reaches_the_server_byte_for_byte_and_a_reply_is_read_back()
    {
        GameHost.Start();
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        // The doubled braces in the C# string become a single Lua table brace.
        LoggingLua($@"
            net = CALNORIX.NetworkManager.Singleton()
            netid = net:Connect('127.0.0.1', {((IPEndPoint)server.LocalEndpoint).Port})
            mh = CALNORIX.OldPrjAdapter.MsgHandler.getInstance()
            mh:SetSendMsgType(0x0102)
            mh:WriteBegin()
            mh:WriteShort(-2)
            mh:WriteInt(70000)
            fits, tooLong = mh:WriteStrN('ab', 4), mh:WriteStrN('too long', 4)
            strLen = mh:WriteStr('été')
            mh:WriteDouble(2.5)
            sent, sentElsewhere = mh:Send(netid), mh:Send(netid + 1)
            net.onRecvMsg = function(id, cmd) got = {{ id == netid, cmd, mh:ReadInt(), mh:ReadStrN(3), mh:ReadStrN(4), mh:ReadResult() }} end");
        using TcpClient peer = server.AcceptTcpClient();
        server.Stop();
        NetworkStream stream = peer.GetStream();
        Assert.Equal("true|false|5|true|false", All("tostring(fits), tostring(tooLong), strLen, tostring(sent), tostring(sentElsewhere)"));

        // A 4-byte little-endian length, then type 0x0102 as 2,1; -2 as FE FF; 70000 (0x00011170)
        // as 70 11 01 00. 'ab' is padded to 4 with zeros, and the too-long string writes nothing.
        // WriteStr adds a 4-byte length of 5 ahead of the UTF-8 bytes of 'été'.
        byte[] expected = { 25, 0, 0, 0, 2, 1, 0xFE, 0xFF, 0x70, 0x11, 1, 0, (byte)'a', (byte)'b', 0, 0, 5, 0, 0, 0, 0xC3, 0xA9, (byte)'t', 0xC3, 0xA9 };
        expected = expected.Concat(BitConverter.GetBytes(2.5)).ToArray();
        // The length field counts only the body, leaving out the 6-byte header: 25 + 8 − 6 = 27.
        expected[0] = (byte)(expected.Length - 6);
        byte[] got = new byte[expected.Length];
        stream.ReadTimeout = 5000;
        stream.ReadExactly(got);
        Assert.Equal(expected, got);

        // The reply has a body length of 11 and type 9, then int 42, 'xyz' in a 3-byte field, and
        // "ab\0q" in a 4-byte field, which reads back as "ab".
        byte[] reply = { 11, 0, 0, 0, 9, 0, 42, 0, 0, 0, (byte)'x', (byte)'y', (byte)'z', (byte)'a', (byte)'b', 0, (byte)'q' };
        stream.Write(reply);
        Assert.True(Run(() => GameHost.Eval("got") != null));
        Assert.Equal("true|9|42|xyz|ab|true", All("tostring(got[1]), got[2], got[3], got[4], got[5], tostring(got[6])"));

        NetworkManager.Singleton().Unload();
        // After Unload, sending on the old connection fails.
        Assert.Equal(false, GameHost.Eval("mh:Send(netid)"));
    }

    [Fact]
    public void F5_TextureTool_cuts_a_circle_and_scales_and_the_result_survives_png()
    {
        GameHost.Start();
        var tex = new Texture2D(8, 8);
        tex.SetPixels(Enumerable.Repeat(Color.red, 64).ToArray());
        SetGlobals(("tex", tex));
        // Cutting with 0.5 clears the pixels outside the circle: the corners become transparent
        // and the centre stays red.
        var cut = (Texture2D)GameHost.Eval("CALNORIX.TextureToolToLua.CutTexture(tex, 0.5)");
        Assert.Equal(0f, cut.GetPixel(0, 0).a);
        Assert.Equal(0f, cut.GetPixel(7, 0).a);
        Assert.Equal(Color.red, cut.GetPixel(3, 3));

        // Clamp keeps interpolation at the edges from wrapping onto the opposite pixel.
        var bw = new Texture2D(2, 1) { wrapMode = TextureWrapMode.Clamp };
        bw.SetPixels(new[] { Color.black, Color.white });
        var loaded = new Texture2D(2, 2);
        SetGlobals(("bw", bw), ("loaded", loaded));
        // Scales 2×1 up to 4×1, encodes it as PNG and loads it into the 2×2 texture, which
        // LoadImage resizes.
        GameHost.Lua("T = CALNORIX.TextureToolToLua scaled = T.ScaleTexture(bw, 4, 1) T.SetData(loaded, T.GetDataPNG(scaled))");
        // The red channel, rounded, holds black twice, blends to 0.5, then reaches white.
        Assert.Equal(new[] { 0f, 0f, 0.5f, 1f }, loaded.GetPixels().Select(c => (float)Math.Round(c.r, 1)).ToArray());
        Assert.True(new Texture2D(2, 2).LoadImage(Bytes("T.GetDataJPG(scaled)")));

        SetGlobals(("photo", WriteImage(Path.Combine(NewDir("f5j"), "photo.jpg"), Color.red, 8)));
        // A JPEG loaded from a path goes through the same cut.
        Assert.Equal(0f, ((Texture2D)GameHost.Eval("T.CutTexture(CALNORIX.SelectImageToLua.GetTextureByPath(photo), 0.5)")).GetPixel(0, 0).a);
    }

    static string WriteImage(string path, Color color, int size)
    {
        var tex = new Texture2D(size, size);
        tex.SetPixels(Enumerable.Repeat(color, size * size).ToArray());
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // The encoder is chosen by file extension.
        File.WriteAllBytes(path, path.EndsWith(".jpg") ? tex.EncodeToJPG() : tex.EncodeToPNG());
        return path;
    }

    [Fact]
    public void F5_photos_picked_through_SelectImageToLua_SelectImage_and_the_Android_activity()
    {
        GameHost.Start();
        string dir = NewDir("f5"), red = WriteImage(Path.Combine(dir, "red.png"), Color.red, 4);
        com.nirvana.nativeaccess.ImagePicker.PickedPath = red;
        // Stubbed picker results that the native image picker hands back.
        com.nirvana.nativeaccess.ImagePicker.ScaledPath = red + ".small";
        SetGlobals(("red", red), ("copy", Path.Combine(dir, "saved", "copy.png")));
        LoggingLua("S = CALNORIX.SelectImageToLua S.OpenPhoto(100, 1, function(p) path = p end)");
        Assert.Equal(red, GameHost.Eval("path"));
        GameHost.Lua("S.SaveTexture(copy, S.GetTextureByPath(red))");
        // The saved copy is byte-for-byte identical to the source PNG.
        Assert.Equal(File.ReadAllBytes(red), File.ReadAllBytes(Path.Combine(dir, "saved", "copy.png")));

        bool opened = false;
        SelectImage.Open(() => opened = true);
        Assert.True(opened);
        SelectImage.CutTexture();
        UITexture ui = new GameObject("Head").AddComponent<UITexture>();
        SelectImage.SetTexture(ui);
        var head = (Texture2D)ui.mainTexture;
        // The head texture is 100×100 with transparent corners and red at its centre.
        Assert.Equal((100, 100, 0f), (head.width, head.height, head.GetPixel(0, 0).a));
        Assert.Equal(Color.red, head.GetPixel(50, 50));

        com.nirvana.nativeaccess.ImagePicker.PickedPath = com.nirvana.nativeaccess.ImagePicker.ScaledPath = null;
        opened = false;
        SelectImage.StartOpenCamera(() => opened = true);
        // With no picked path, the camera never calls back.
        Assert.False(opened);

        // The object's name is the receiver that SelectPhoto targets with
        // AndroidSaveHeadImageOver.
        new GameObject("Receiver").AddComponent<SelectImage>();
        com.unity3d.player.UnityPlayer.Activity.PhotoPath = WriteImage(Path.Combine(dir, "blue.png"), Color.blue, 2);
        var android = new OpenFileAndroid();
        android.Init();
        android.SelectPhoto("Receiver", "AndroidSaveHeadImageOver");
        Engine.Step();
        Assert.True(SelectImage.SetTextureByPath(com.unity3d.player.UnityPlayer.Activity.PhotoPath, ui));
        Assert.Equal(Color.blue, ((Texture2D)ui.mainTexture).GetPixel(0, 0));
        Assert.True(SelectImage.SetTextureByPath(WriteImage(Path.Combine(dir, "photo.jpg"), Color.red, 4), ui));
        // Loading from a JPEG path comes back with a transparent corner, while the blue PNG kept
        // its colour at (0, 0).
        Assert.Equal(0f, ((Texture2D)ui.mainTexture).GetPixel(0, 0).a);
    }

    [Fact]
    public void F6_AdapterToLua_cache_bit_ops_utf8_base64_device_and_Bugly()
    {
        GameHost.Start();
        // The second setDataCache for 'k' overwrites the first.
        GameHost.Lua("A = CALNORIX.OldPrjAdapter.AdapterToLua local a = A.getInstance() a:setDataCache('k', 'v') a:setDataCache('k', 'w')");
        Assert.Equal("w|", All("A.getInstance():getDataCache('k'), A.getInstance():getDataCache('none')"));
        // 12 & 10 = 8, 12 | 10 = 14, ~12 = -13, 12 ^ 10 = 6, 12 >> 2 = 3, 12 << 2 = 48.
        Assert.Equal("8|14|-13|6|3|48", All("A._and(12, 10), A._or(12, 10), A._not(12), A._xor(12, 10), A._rshift(12, 2), A._lshift(12, 2)"));
        Assert.Equal("3|6", All("A.utf8CharCount('aé€'), A.utf8FontCount('aé€')"));
        // 'a', 'é' and '€' take 1, 2 and 3 bytes. A limit of 5 drops the whole '€' rather than
        // splitting it, while 6 or more keeps all three.
        Assert.Equal("aé|aé€|aé€", All("A.utf8TruncateByByteCount('aé€', 5), A.utf8TruncateByByteCount('aé€', 6), A.utf8TruncateByByteCount('aé€', 9)"));
        // Base64 is taken over the UTF-8 bytes of the string.
        Assert.Equal("aMOpbGxv|héllo", All("A.ChangeToBase64('héllo'), A.B64ToString('aMOpbGxv')"));
        Assert.Equal((long)PlatformAdapter.Platform.PLATFORM_OS_ANDROID, Convert.ToInt64(GameHost.Eval("A.getTargetPlatform()")));

        com.nirvana.nativeaccess.DeviceTool.BatteryLevel = 42;
        // Stubbed device values that the adapter reads back.
        SystemInfo.deviceModel = "Test Phone";
        Assert.Equal("42|Test Phone", All("A.GetBatteryLevel(), A.GetDeviceModel()"));
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, GameHost.Eval("A.UniqueIdentifier()"));
        string file = Path.Combine(NewDir("f6"), "key.bin");
        FileTool.WriteFile(new byte[7], file);
        SetGlobals(("file", file));
        // The seven-byte file gives 7, and a missing file gives 0.
        Assert.Equal("7|0", All("A.GetFileKey(file), A.GetFileKey(file .. '.none')"));

        GameHost.Lua("A.InitBugly() WelveZo.BuglyAgentToLua.ConfigAutoQuitApplication(1) WelveZo.BuglyAgentToLua.ConfigDefault('channel', '1.0', 'user', 5)");
        Assert.Equal((true, true, 5L), (BuglyAgent.exceptionHandlerEnabled, BuglyAgent.autoQuitApplication, BuglyAgent.delay));
    }
}
