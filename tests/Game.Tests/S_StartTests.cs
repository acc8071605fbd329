/*
 * Start-up tests for the game as a whole. The boot scene shows a logo read from streaming assets
 * and then hands over to the main scene. A bad level path is logged and keeps the boot scene. The
 * main Lua script runs and reacts to stop and restart. Lua calls C# bindings and gets results or
 * errors, and C# calls a Lua function back. Each test starts with GameHost.Setup or
 * GameHost.Start, drives frames through Engine and reads Lua globals with GameHost.Eval.
 */
using System;
using System.IO;
using CALNORIX;
using Nirvana;
using UnityEngine;
using WelveZo;
using Xunit;

public class S_StartTests
{
    [Fact]
    public void S1_boot_shows_the_logo_then_loads_the_main_level()
    {
        GameHost.Setup();
        string logo = Path.Combine(GameHost.DataPath, "StreamingAssets", "NirvanaDeploy", "agent", "logo.png");
        Directory.CreateDirectory(Path.GetDirectoryName(logo));
        // The pixel buffer is 3 wide × 2 high × 4 RGBA bytes, so 24 zeros. The texture check after
        // boot looks for exactly this 3×2 size to show that this file was the one loaded.
        using (var file = File.Create(logo))
            new StbImageWriteSharp.ImageWriter().WritePng(new byte[3 * 2 * 4], 3, 2, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);

        Engine.Start(Program.BootScene);
        var texture = (Texture2D)GameObject.Find("UI Root/Camera/Texture").GetComponent<UITexture>().mainTexture;
        Assert.Equal((3, 2), (texture.width, texture.height));
        // The switch to the main scene must happen within 100 steps, and by then the logo object
        // must be gone.
        Assert.True(Engine.RunUntil(() => Engine.activeScene == Program.MainScene, 100));
        Assert.Null(GameObject.Find("UI Root/Camera/Texture"));
        Assert.Empty(GameHost.Errors);
    }

    [Fact]
    public void S1_a_failed_level_load_logs_its_error()
    {
        GameHost.Setup();
        // Boot is rebuilt with a level path that does not exist, so the load fails while MainScene
        // stays the next scene it names.
        Engine.RegisterScene(Program.BootScene, () => Program.BuildBoot("levels/missing", Program.MainScene));
        Engine.Start(Program.BootScene);
        Assert.True(Engine.RunUntil(() => GameHost.Errors.Exists(e => e.StartsWith("Load Game Level Error!=>")), 100));
        Assert.Equal(Program.BootScene, Engine.activeScene);
    }

    [Fact]
    public void S2_main_level_initialises_resources_then_runs_main_lua()
    {
        GameHost.Start("started = true");
        Assert.Equal(true, GameHost.Eval("started"));
        Assert.Equal(Application.streamingAssetsPath + "/", ResourceManager.streamingAssetsPath);
    }

    [Fact]
    public void S3_stop_calls_OnMainStop_and_quits_restart_boots_again()
    {
        // runs counts how many times the script executes. After the restart it must read 1, not 2,
        // which shows the restarted game runs in a fresh Lua state.
        GameHost.Start("runs = (runs or 0) + 1 function OnMainStop() stopped = true end function OnMainRestart() restarted = true end");
        GameManager.Singleton().StopGame();
        Assert.Equal(true, GameHost.Eval("stopped"));
        Assert.True(Engine.quitRequested);

        GameManager.Singleton().Restart();
        Assert.Equal(true, GameHost.Eval("restarted"));
        // One step carries out the restart. The boot scene is back, and the old LuaManager is
        // already gone before a new one appears.
        Engine.Step();
        Assert.Equal(Program.BootScene, Engine.activeScene);
        Assert.Null(LuaManager.Singleton());
        Assert.True(Engine.RunUntil(() => LuaManager.Singleton() != null && LuaManager.Singleton().GetFunction("print") != null, 300));
        Assert.Equal(1L, Convert.ToInt64(GameHost.Eval("runs")));
        Assert.True(CALNORIX.ShaderHolder.Singleton().Find("CALNORIX/CameraGray") != null, "the restarted game finds its shaders");
    }

    [Fact]
    public void S4_Lua_calls_bindings_gets_results_errors_and_calls_back()
    {
        GameHost.Start();
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "hello.txt"), "hi");
        // pcall turns the C# failure on a missing file into a Lua false plus an error message that
        // names that file.
        GameHost.Lua(@"
            text = Nirvana.StreamingAssets.ReadAllText('hello.txt')
            ok, err = pcall(Nirvana.StreamingAssets.ReadAllText, 'missing.txt')
            function callback(s) called = s end");
        Assert.Equal("hi", GameHost.Eval("text"));
        Assert.Equal(false, GameHost.Eval("ok"));
        Assert.Contains("missing.txt", (string)GameHost.Eval("err"));

        var action = (Action<string>)DelegateFactory.CreateDelegate(typeof(Action<string>), LuaManager.Singleton().GetFunction("callback"));
        action("back");
        Assert.Equal("back", GameHost.Eval("called"));

        var go = new GameObject("lamp", typeof(Camera));
        // Lua reaches objects only through integer handles: one for the GameObject and another for
        // its Camera component, which SetEnable with 0 then turns off.
        int handle = LuaObjectPool.singleton().NewGameObject(go);
        int camera = LuaObjectPool.singleton().AddComponent(handle, go.GetComponent<Camera>());
        GameHost.Lua($"WelveZo.MonoBehaviourToLua.SetEnable({camera}, 0) enabled = WelveZo.MonoBehaviourToLua.GetEnable({camera})");
        Assert.False(go.GetComponent<Camera>().enabled);
        Assert.Equal(0L, Convert.ToInt64(GameHost.Eval("enabled")));
    }
}
