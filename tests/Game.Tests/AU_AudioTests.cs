/*
 * Drives the game's audio manager from Lua, end to end. Each test starts the host with generated
 * WAV clips and AudioItem JSON assets written as bundle files, then runs Lua that plays music or
 * effects. It steps the engine and checks the AudioSources that the manager created. Start must
 * run first in each test, because it also sets Bg, which the music assertions read. Timing checks
 * count Engine.Step calls, not wall-clock time.
 */
using System;
using System.Collections;
using System.IO;
using CALNORIX;
using Nirvana;
using UnityEngine;
using Xunit;

public class AU_AudioTests
{
    // A 16-bit mono WAV file of a tone at 8000 Hz.
    static byte[] Wav(float seconds)
    {
        // Samples per second are 8000, so Wav(2) gives 16000 samples and Wav(0.5f) gives 4000; the
        // tests assert exactly these counts on the loaded clips.
        int n = (int)(seconds * 8000);
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        // The RIFF size is the 36 header bytes after this field plus 2 bytes per 16-bit sample.
        w.Write("RIFF".ToCharArray()); w.Write(36 + 2 * n); w.Write("WAVEfmt ".ToCharArray());
        // Format chunk: PCM, one channel, 8000 Hz, byte rate 8000 × 2 = 16000, block align 2, 16
        // bits per sample.
        w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
        w.Write("data".ToCharArray()); w.Write(2 * n);
        // Amplitude 16000 stays inside the short range, so the cast never wraps.
        for (int i = 0; i < n; i++) w.Write((short)(16000 * Math.Sin(i * 0.3)));
        return ms.ToArray();
    }

    // An AudioItem asset: its sub-items' clips (assets of the same bundle) with volume and weight.
    static byte[] Item(string extra, params (string clip, float volume, float weight)[] subs)
    {
        // Invariant formatting writes 0.5 rather than 0,5 under any culture, which keeps the JSON
        // numbers valid; doubled braces are literal braces.
        var items = Array.ConvertAll(subs, s => FormattableString.Invariant($"{{\"clip\":{{\"name\":\"{s.clip}\"}},\"volume\":{s.volume},\"weight\":{s.weight}}}"));
        // The extra text is spliced in after the subItems array, so it must begin with a comma
        // when it is not empty.
        return System.Text.Encoding.UTF8.GetBytes(FormattableString.Invariant($"{{\"m_Script\":\"Nirvana.AudioItem\",\"subItems\":[{string.Join(",", items)}]{extra}}}"));
    }

    // Starts the game with these bundle files ("bundle/file"); Lua's globals mgr, actor and tr are the audio
    // manager, an object's handle and its transform.
    static Transform Start(params (string path, byte[] data)[] files)
    {
        GameHost.Start();
        foreach (var (path, data) in files)
        {
            // Each file lands under streamingAssets/AssetBundle, so a path such as
            // sound/hit/hit.asset is read as file hit.asset of bundle sound/hit.
            string file = Path.Combine(Application.streamingAssetsPath, "AssetBundle", path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, data);
        }
        GameHost.Lua("actor = WelveZo.GameObjectToLua.New() tr = WelveZo.GameObjectToLua.GetGameObject(actor).transform mgr = CALNORIX.AudioManager.Singleton()");
        // Bg is a static field shared by the tests, and it is reset here on each Start.
        Bg = ((Component)GameHost.Eval("mgr")).GetComponent<AudioSource>();
        return (Transform)GameHost.Eval("tr");
    }

    // The music's source: the AudioSource of the manager Lua got.
    static AudioSource Bg;
    /// <summary>
    /// Effects play on a child named AudioSource under the manager's object; this looks it up again
    /// on every read.
    /// </summary>
    static AudioSource EffectSource => GameObject.Find("Nirvana.AudioManager/AudioSource").GetComponent<AudioSource>();

    [Fact]
    public void AU1_Lua_plays_music_and_effects_with_their_flags_and_change_events()
    {
        Start(("sound/bg_main/bg_main.wav", Wav(2)), ("sound/hit/hit_clip.wav", Wav(0.5f)), ("sound/hit/hit.asset", Item("", ("hit_clip", 0.5f, 1))));
        GameHost.Lua(@"changes = {}
            mgr.OnBgFlagChange = mgr.OnBgFlagChange + function(on) changes[#changes + 1] = on end
            mgr:PlayBg('sound/bg_main')");
        // The clip loads from its bundle before it plays, so the test waits instead of asserting
        // at once.
        Assert.True(Engine.RunUntil(() => Bg.isPlaying, 30));
        Assert.Equal(("bg_main", 16000, true), (Bg.clip.name, Bg.clip.samples, Bg.loop));

        GameHost.Lua("mgr:SetBgFlag(false)");
        Assert.False(Bg.isPlaying);
        // One change event with false, and BgFlag now reads false.
        Assert.Equal(true, GameHost.Eval("#changes == 1 and changes[1] == false and not mgr.BgFlag"));

        GameHost.Lua("item = CALNORIX.ResourceManagerToLua.LoadObjectSync('sound/hit') player = mgr:PlayEffect(item, tr)");
        GameHost.Lua("WelveZo.GameObjectToLua.SetPosition(actor, {x = 4, y = 0, z = 2})");
        // After 14 steps the 0.5 s effect has followed the moved transform to (4, 0, 2) and is
        // still playing; two more steps end it.
        for (int i = 0; i < 14; i++) Engine.Step();
        Assert.Equal(new Vector3(4, 0, 2), EffectSource.transform.position);
        // The source's volume is the sub-item's 0.5, since this item sets no volume of its own.
        Assert.Equal(("hit_clip", 0.5f), (EffectSource.clip.name, EffectSource.volume));
        Assert.Equal(true, GameHost.Eval("player.IsPlaying"));
        Engine.Step(); Engine.Step();
        Assert.Equal(false, GameHost.Eval("player.IsPlaying"));

        GameHost.Lua("mgr:SetEffectFlag(false)");
        // With the effect flag off, PlayEffect returns nil, and playing by bundle path starts
        // nothing either.
        Assert.Equal(true, GameHost.Eval("mgr:PlayEffect(item, tr) == nil and not mgr.EffectFlag"));
        GameHost.Lua("mgr:PlayEffect('sound/hit')");
        for (int i = 0; i < 5; i++) Engine.Step();
        Assert.False(EffectSource.isPlaying);
    }

    [Fact]
    public void AU2_Lua_Nirvana_AudioManager_plays_an_item_set_up_from_its_sub_items_in_turn()
    {
        Start(("sound/steps/a.wav", Wav(1)), ("sound/steps/b.wav", Wav(0.25f)),
            ("sound/steps/steps.asset", Item(",\"volume\":0.5,\"delay\":0.2,\"spatialBlend\":0.8,\"maxDistance\":30", ("a", 1, 0), ("b", 0.5f, 0))),
            ("sound/bell/bell.asset", Item("", ("bell", 1, 1))), ("sound/bell/bell.wav", Wav(0.5f)));
        var probe = new GameObject("probe").AddComponent<AudioSource>();
        GameHost.Lua("function TakeProbe(s) probe = s end");
        // The AudioSource goes to Lua as a call argument, because GameHost.Lua only takes source
        // text.
        LuaManager.Singleton().GetFunction("TakeProbe").Call(probe);
        GameHost.Lua(@"item = CALNORIX.ResourceManagerToLua.LoadObjectSync('sound/steps')
            first = CALNORIX.AudioPlayer.New(Nirvana.AudioManager.Play(item, {x = 1, y = 2, z = 3}))
            Nirvana.AudioManager.PlayAndForget(item)
            item:Reset()
            Nirvana.AudioManager.PlayAndForget(item, tr)
            item:SetupAudioSource(probe, item:GetSubItem(1))");
        // The delay is compared to five decimal places, because 0.2 passes through a float before
        // it becomes a double.
        Assert.Equal(0.2, (double)GameHost.Eval("item.Delay"), 5);
        // The probe volume is 0.25 = item volume 0.5 × sub-item volume 0.5; spatialBlend and
        // maxDistance come from the item.
        Assert.Equal(("b", 0.25f, 0.8f, 30f), (probe.clip.name, probe.volume, probe.spatialBlend, probe.maxDistance));
        AudioSource[] s = GameObject.Find("Nirvana.AudioManager").GetComponentsInChildren<AudioSource>();
        // The first source played sub-item a at volume 0.5 × 1 at the position given to Play.
        Assert.Equal(("a", 0.5f, 0.8f, new Vector3(1, 2, 3)), (s[0].clip.name, s[0].volume, s[0].spatialBlend, s[0].transform.position));
        // The second play took the next sub-item, b. With no position given, its spatialBlend is 0
        // instead of the item's 0.8.
        Assert.Equal(("b", 0.25f, 0f), (s[1].clip.name, s[1].volume, s[1].spatialBlend));
        // After item:Reset() the turn order starts again at sub-item a.
        Assert.Equal("a", s[2].clip.name);
        // The source is playing but its time stays at 0 until steps run; after 7 steps it has
        // moved past the item's 0.2 s delay.
        Assert.Equal((true, 0f), (s[0].isPlaying, s[0].time));
        for (int i = 0; i < 7; i++) Engine.Step();
        Assert.True(s[0].time > 0 && (bool)GameHost.Eval("first.IsPlaying"));

        // An item named by an AssetID, in a bundle that holds its clip under the same name.
        GameHost.Lua("bell = Nirvana.AssetID.New('sound/bell', 'bell') Nirvana.AudioManager.PlayAndForget(bell)");
        Assert.Equal("sound/bell:bell", GameHost.Eval("bell.BundleName .. ':' .. bell.AssetName"));
        // 4000 samples shows the bell clip is the 0.5 s file, found under the asset name the
        // AssetID gives.
        Assert.True(Engine.RunUntil(() => Array.Exists(GameObject.Find("Nirvana.AudioManager").GetComponentsInChildren<AudioSource>(),
            a => a.isPlaying && a.clip.name == "bell" && a.clip.samples == 4000), 30));
    }

    [Fact]
    public void AU1_music_asked_last_wins_resumes_with_its_flag_and_goes_on_when_asked_again()
    {
        Start(("sound/bg_a/bg_a.wav", Wav(2)), ("sound/bg_b/bg_b.wav", Wav(2)));
        GameHost.Lua(@"calls = 0 function f() calls = calls + 1 end
            mgr.OnBgFlagChange = mgr.OnBgFlagChange + f
            mgr:PlayBg('sound/bg_a') mgr:StopBg()");
        // StopBg, called right after PlayBg, keeps the music silent even once loading has had time
        // to finish.
        for (int i = 0; i < 10; i++) Engine.Step();
        Assert.False(Bg.isPlaying);
        GameHost.Lua("mgr:SetBgFlag(false) mgr:SetBgFlag(false) mgr:PlayBg('sound/bg_b')");
        for (int i = 0; i < 10; i++) Engine.Step();
        Assert.False(Bg.isPlaying);
        GameHost.Lua("mgr:SetBgFlag(true) mgr:SetBgFlag(true)");
        // Turning the flag back on resumes the music asked for last while the flag was off.
        Assert.True(Bg.isPlaying && Bg.clip.name == "bg_b");
        for (int i = 0; i < 10; i++) Engine.Step();
        GameHost.Lua("mgr:PlayBg('sound/bg_b')");
        for (int i = 0; i < 10; i++) Engine.Step();
        // A range of 0.6–0.7 s covers both 10-step runs since the resume, so asking again for the
        // playing clip did not restart it.
        Assert.InRange(Bg.time, 0.6f, 0.7f);
        GameHost.Lua("mgr.OnBgFlagChange = mgr.OnBgFlagChange - f mgr:SetBgFlag(false)");
        // Two calls: one for the repeated false and one for the repeated true. Repeating a value
        // raises nothing, and the removed handler misses the final change.
        Assert.Equal(2, GameHost.Eval("calls"));
    }

    [Fact]
    public void AU1_effects_stop_with_their_flag_or_their_transform_and_WaitFinish_waits_for_the_end()
    {
        Transform actor = Start(("sound/hit/hit_clip.wav", Wav(0.5f)), ("sound/hit/hit.asset", Item("", ("hit_clip", 1, 1))));
        GameHost.Lua(@"item = CALNORIX.ResourceManagerToLua.LoadObjectSync('sound/hit')
            a = mgr:PlayEffect(item, tr) b = mgr:PlayEffect(item, {x = 1, y = 0, z = 0})
            mgr:SetEffectFlag(false) mgr:SetEffectFlag(true) c = mgr:PlayEffect(item, tr)");
        // Turning the flag off stops a and b, and turning it on again does not restart them.
        Assert.Equal(true, GameHost.Eval("not a.IsPlaying and not b.IsPlaying and c.IsPlaying"));
        UnityEngine.Object.Destroy(actor.gameObject);
        Engine.Step();
        // Destroying the followed transform stops its effect within one step.
        Assert.Equal(false, GameHost.Eval("c.IsPlaying"));
        GameHost.Lua("d = mgr:PlayEffect(item)");
        // Four effects have been played, yet the manager holds two sources at this point.
        Assert.Equal(2, GameObject.Find("Nirvana.AudioManager").GetComponentsInChildren<AudioSource>().Length);
        var wait = (IEnumerator)GameHost.Eval("d:WaitFinish()");
        int frames = 0;
        // Each MoveNext that returns true counts one frame and advances the engine by one step,
        // until the 0.5 s clip ends.
        for (; wait.MoveNext(); frames++) Engine.Step();
        Assert.InRange(frames, 15, 16);
    }
}
