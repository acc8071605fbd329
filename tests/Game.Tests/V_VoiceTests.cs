using System;
using System.IO;
using CALNORIX;
using UnityEngine;
using Xunit;

public class V_VoiceTests
{
    static float Signal(double t) => (float)(0.6 * Math.Sin(2 * Math.PI * 440 * t));

    static string StartEngine()
    {
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "v-" + Path.GetRandomFileName());
        Engine.SetDataPath(dir);
        Engine.Start("none");
        Microphone.source = Signal;
        return dir;
    }

    [Fact]
    public void V1_V2_recorded_signal_plays_back_with_the_same_samples()
    {
        StartEngine();
        RecordToolToLua.SetRecord(8000, 320);
        RecordToolToLua.StartRecord();
        for (int i = 0; i < 30; i++) Engine.Step();
        string path = RecordToolToLua.StopRecord();
        long len = new FileInfo(path).Length;
        Assert.True(len > 0 && len % (8 + 640) == 0, "len " + len);
        Assert.True(RecordToolToLua.PlayRecord(path));
        var audio = GameObject.Find("AudioRecoder").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        int n = (int)(len / 648) * 320;
        var got = new float[n];
        audio.clip.GetData(got, 0);
        for (int i = 0; i < n; i++) Assert.InRange(got[i] - Signal(i / 8000.0), -1f / 32767, 1f / 32767);
        Assert.False(RecordToolToLua.PlayRecord(path + ".none"));
    }
}
