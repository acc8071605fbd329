using System;
using System.IO;
using CALNORIX;
using UnityEngine;
using Xunit;

public class V_VoiceTests
{
    const float Step16 = 1f / 32767;
    static float Signal(double t) => (float)(0.6 * Math.Sin(2 * Math.PI * 440 * t));

    // Starts the program, records one second of the signal through Lua, returns the file's path.
    static string RecordSecond()
    {
        GameHost.Start();
        Microphone.source = Signal;
        GameHost.Lua("CALNORIX.RecordToolToLua.SetRecord(8000, 320) CALNORIX.RecordToolToLua.StartRecord()");
        for (int i = 0; i < 30; i++) Engine.Step();
        return (string)GameHost.Eval("CALNORIX.RecordToolToLua.StopRecord()");
    }

    [Fact]
    public void V1_Lua_records_the_microphone_into_a_file_of_speex_packets()
    {
        string path = RecordSecond();
        Assert.Equal(Path.Combine(Application.persistentDataPath, "record", "record.amr"), path);
        byte[] file = File.ReadAllBytes(path);
        int packets = file.Length / (8 + 640);
        Assert.Equal(packets * (8 + 640), file.Length);
        Assert.InRange(packets * 320, 8000 - 640, 8000);
        for (int p = 0; p < packets; p++)
            Assert.Equal((640, 640), (BitConverter.ToInt32(file, p * 648), BitConverter.ToInt32(file, p * 648 + 4)));
    }

    [Fact]
    public void V2_Lua_plays_a_record_back_with_the_recorded_samples()
    {
        string path = RecordSecond();
        int count = (int)new FileInfo(path).Length / 648 * 320;
        Assert.Equal(true, GameHost.Eval("CALNORIX.RecordToolToLua.PlayRecord('" + path + "')"));
        AudioSource audio = GameObject.Find("AudioRecoder").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        var played = new float[count + 1];
        audio.clip.GetData(played, 0);
        for (int i = 0; i < count; i++) Assert.InRange(played[i] - Signal(i / 8000.0), -Step16, Step16);
        Assert.Equal(0f, played[count]);

        GameHost.Lua("CALNORIX.RecordToolToLua.StopPlayRecord()");
        Assert.False(audio.isPlaying);
        Assert.Equal(false, GameHost.Eval("CALNORIX.RecordToolToLua.PlayRecord('" + path + ".missing')"));
    }

    [Fact]
    public void V1_V2_start_needs_the_parameters_and_playback_waits_for_the_recording_to_stop()
    {
        string path = RecordSecond();
        long length = new FileInfo(path).Length;
        GameHost.Lua("function StartUnset() CALNORIX.RecordToolToLua.SetRecord(0, 0) CALNORIX.RecordToolToLua.StartRecord() end");
        LuaManager.Singleton().GetFunction("StartUnset").Call();
        Assert.Equal(length, new FileInfo(path).Length);
        Assert.Contains(GameHost.Errors, e => e.Contains("录音参数"));
        GameHost.Errors.Clear();

        GameHost.Lua("CALNORIX.RecordToolToLua.SetRecord(8000, 320) CALNORIX.RecordToolToLua.StartRecord()");
        Assert.Equal(0, new FileInfo(path).Length);
        Assert.Equal(false, GameHost.Eval("CALNORIX.RecordToolToLua.PlayRecord('" + path + "')"));
        Engine.Step();
        GameHost.Lua("CALNORIX.RecordToolToLua.StopRecord()");
        Assert.Equal(true, GameHost.Eval("CALNORIX.RecordToolToLua.PlayRecord('" + path + "')"));
    }
}
