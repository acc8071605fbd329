// Test helper: runs the real program (Player's Boot scene and main level) on a temporary copy of
// Player/Data, and runs Lua chunks through the game's LuaManager.
using System;
using System.Collections.Generic;
using System.IO;
using CALNORIX;
using UnityEngine;
using Xunit;

public static class GameHost
{
    public static string DataPath { get; private set; }
    public static readonly List<string> Errors = new List<string>();
    static int s_Chunks;

    public static string RepoRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.csproj"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>A fresh copy of Player/Data, with main.lua replaced when given.</summary>
    public static string NewData(string mainLua = null)
    {
        string src = Path.Combine(RepoRoot(), "Player", "Data");
        string dst = Path.Combine(Path.GetTempPath(), "game-" + Path.GetRandomFileName());
        foreach (string file in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(dst, Path.GetRelativePath(src, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        if (mainLua != null) File.WriteAllText(Path.Combine(dst, "Lua", "main.lua"), mainLua);
        return dst;
    }

    /// <summary>Sets the program up on a new data folder; errors logged from then on are collected.</summary>
    public static void Setup(string mainLua = null)
    {
        DataPath = NewData(mainLua);
        Program.Setup(DataPath);
        Errors.Clear();
        Application.logMessageReceived += (message, stack, type) =>
        {
            if (type == LogType.Error || type == LogType.Exception) Errors.Add(message);
        };
    }

    /// <summary>Starts the program and runs frames until main.lua has run.</summary>
    public static void Start(string mainLua = null)
    {
        Setup(mainLua);
        Engine.Start(Program.BootScene);
        Assert.True(Engine.RunUntil(() => Engine.activeScene == Program.MainScene && LuaManager.Singleton() != null
            && LuaManager.Singleton().GetFunction("print") != null, 300), "the main level did not start Lua");
        Assert.Empty(Errors);
    }

    /// <summary>Runs a Lua chunk as a script of the game; a Lua error fails the test.</summary>
    public static void Lua(string chunk)
    {
        string name = "test_chunk" + ++s_Chunks;
        File.WriteAllText(Path.Combine(DataPath, "Lua", name + ".lua"), chunk);
        int errors = Errors.Count;
        LuaManager.Singleton().DoFile(name);
        Assert.True(Errors.Count == errors, string.Join("\n", Errors));
    }

    /// <summary>A Lua handle for a scene object, and one for a component of it.</summary>
    public static int Handle(GameObject go) => WelveZo.LuaObjectPool.singleton().NewGameObject(go);
    public static int ComHandle(Component c) => WelveZo.LuaObjectPool.singleton().AddComponent(Handle(c.gameObject), c);

    /// <summary>The value of a Lua expression.</summary>
    public static object Eval(string expression)
    {
        Lua("function __eval() return " + expression + " end");
        return LuaManager.Singleton().GetFunction("__eval").SingleReturnCall(null);
    }

    /// <summary>The value of a Lua expression that gives a number.</summary>
    public static double Num(string expression) => Convert.ToDouble(Eval(expression));
}
