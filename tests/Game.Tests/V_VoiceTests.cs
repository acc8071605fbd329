/*
 * Tests voice recording and playback by feeding a 440 Hz sine to the fake Microphone. Lua calls on
 * RecordToolToLua record it into a file of fixed-size packets and play that file back.
 * RecordDataTool is called directly to capture a clip, save and read it, play it, measure its
 * volume and read WAV files. Played and stored samples must match the sine to within one 16-bit
 * step.
 */
using System;
using System.IO;
using CALNORIX;
using UnityEngine;
using Xunit;

public class V_VoiceTests
{
    /// <summary>
    /// One step of a 16-bit sample scaled to the range -1 to 1, used as the tolerance for every
    /// sample comparison.
    /// </summary>
    const float Step16 = 1f / 32767;
    static float Signal(double t) => (float)(0.6 * Math.Sin(2 * Math.PI * 440 * t));

    // Starts the program, records one second of the signal through Lua, returns the file's path.
    static string RecordSecond()
    {
        GameHost.Start();
        Microphone.source = Signal;
        // SetRecord must come before StartRecord. Here it asks for 8000 samples per second in
        // packets of 320 samples, and the 30 steps amount to one second of input.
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
        // Each packet is an 8-byte header plus 640 bytes, which is 320 samples of 2 bytes each.
        // The file must be a whole number of packets, and its sample total may fall short of 8000
        // by at most two packets, 640 samples.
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
        // Sample count = whole 648-byte packets × 320, for example 24 packets giving 7680 samples.
        int count = (int)new FileInfo(path).Length / 648 * 320;
        Assert.Equal(true, GameHost.Eval("CALNORIX.RecordToolToLua.PlayRecord('" + path + "')"));
        AudioSource audio = GameObject.Find("AudioRecoder").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        // One extra slot checks that the sample after the last recorded one is silent.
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
        // Zero parameters must leave the existing file untouched and log an error containing the
        // expected text.
        GameHost.Lua("function StartUnset() CALNORIX.RecordToolToLua.SetRecord(0, 0) CALNORIX.RecordToolToLua.StartRecord() end");
        LuaManager.Singleton().GetFunction("StartUnset").Call();
        Assert.Equal(length, new FileInfo(path).Length);
        Assert.Contains(GameHost.Errors, e => e.Contains("录音参数"));
        GameHost.Errors.Clear();

        GameHost.Lua("CALNORIX.RecordToolToLua.SetRecord(8000, 320) CALNORIX.RecordToolToLua.StartRecord()");
        // Starting a new recording truncates the file at once, and PlayRecord refuses it until
        // StopRecord has run.
        Assert.Equal(0, new FileInfo(path).Length);
        Assert.Equal(false, GameHost.Eval("CALNORIX.RecordToolToLua.PlayRecord('" + path + "')"));
        Engine.Step();
        GameHost.Lua("CALNORIX.RecordToolToLua.StopRecord()");
        Assert.Equal(true, GameHost.Eval("CALNORIX.RecordToolToLua.PlayRecord('" + path + "')"));
    }

    [Fact]
    public void V3_RecordDataTool_records_a_clip_saves_reads_plays_and_reads_wav()
    {
        Engine.Reset();
        Engine.SetDataPath(Path.Combine(Path.GetTempPath(), "v3-" + Path.GetRandomFileName()));
        Engine.Start("none");
        Microphone.source = Signal;
        AudioSource audio = new GameObject("voice").AddComponent<AudioSource>();
        RecordDataTool.StartRecord(audio);
        for (int i = 0; i < 15; i++) Engine.Step();
        RecordDataTool.StopRecord(audio);

        byte[] pcm = RecordDataTool.GetClipData(audio);
        // The clip always holds 20 seconds of 16-bit samples at 8000 Hz, 320000 bytes, even though
        // only 15 steps were recorded; only the first 4000 samples are compared with the sine.
        Assert.Equal(20 * 8000 * 2, pcm.Length);
        for (int i = 0; i < 4000; i++) Assert.InRange(BitConverter.ToInt16(pcm, 2 * i) / 32767f - Signal(i / 8000.0), -Step16, Step16);
        string file = Path.Combine(Application.persistentDataPath, "voice", "a.bz2");
        Assert.True(RecordDataTool.SaveMusic(file, audio));
        Assert.Equal(pcm, RecordDataTool.ReadFile(file));

        RecordDataTool.PlayRecord(audio, pcm);
        Engine.Step();
        Engine.Step();
        // The accepted range brackets 0.38, which is 0.6 × 2/π, the mean magnitude of the test
        // sine.
        Assert.InRange(RecordDataTool.GetAverageVolume(audio), 0.36f, 0.40f);

        string wav = Path.Combine(Application.persistentDataPath, "voice", "a.wav");
        File.WriteAllBytes(wav, Wav(1, pcm.AsSpan(0, 1000).ToArray()));
        Assert.True(RecordDataTool.StartReadWav(wav, out byte[] read));
        Assert.Equal(pcm.AsSpan(0, 1000).ToArray(), read);
    }

    [Fact]
    public void V3_WAV_read_refuses_other_formats_and_missing_files()
    {
        Engine.Reset();
        string wav = Path.Combine(Path.GetTempPath(), "v3-" + Path.GetRandomFileName() + ".wav");
        File.WriteAllBytes(wav, Wav(3, new byte[8]));
        Assert.False(RecordDataTool.StartReadWav(wav, out byte[] data));
        Assert.Null(data);
        Assert.False(RecordDataTool.StartReadWav(wav + ".missing", out data));
        Assert.Null(RecordDataTool.ReadFile(wav + ".missing"));
    }

    // A WAV file: RIFF header, a LIST chunk of odd size (padded), fmt (mono 8000 Hz 16-bit), data.
    static byte[] Wav(short format, byte[] data)
    {
        var s = new MemoryStream();
        var w = new BinaryWriter(s);
        // The RIFF size is written as 0, and the reads above still succeed with it.
        w.Write("RIFF"u8); w.Write(0); w.Write("WAVE"u8);
        // The LIST chunk declares 3 bytes but 4 are written; the extra pad byte keeps the next
        // chunk on an even offset, as RIFF requires.
        w.Write("LIST"u8); w.Write(3); w.Write(new byte[4]);
        // Sixteen bytes of format follow: the format tag, 1 channel, 8000 Hz, a byte rate of 16000
        // (8000 × 2), a block of 2 bytes and 16 bits per sample.
        w.Write("fmt "u8); w.Write(16); w.Write(format); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
        w.Write("data"u8); w.Write(data.Length); w.Write(data);
        return s.ToArray();
    }
}
