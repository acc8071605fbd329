// Q: quality and rendering settings (Crystal): quality switches, material property blocks, lights, bloom.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CALNORIX;
using Crystal;
using Nirvana;
using UnityEngine;
using WelveZo;
using Xunit;

public class Q_QualityTests
{
    /// <summary>
    /// Reaches private instance fields as well, so Set and Get can fill and read the serialized
    /// fields that a scene file would set.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Writes each (field, value) pair through reflection on the object's runtime type and returns
    /// the same object, so calls can nest as Setting does. A misspelt field gives a null FieldInfo,
    /// and SetValue then throws, failing the test.
    /// </summary>
    static T Set<T>(T o, params (string field, object value)[] values)
    {
        foreach (var (field, value) in values) o.GetType().GetField(field, Fields).SetValue(o, value);
        return o;
    }
    /// <summary>
    /// Besides matching xyz, the vector must have w of 0, the usual mark of a direction rather than
    /// a position in a four-component light vector.
    /// </summary>
    static void Near(Vector3 expected, Vector4 actual) => Assert.True(expected == (Vector3)actual && actual.w == 0, $"{expected} is not {actual}");
    static object Get(object o, string field) => o.GetType().GetField(field, Fields).GetValue(o);

    /// <summary>A new component on an inactive object whose fields are set before it wakes up, as a scene
    /// file's component is.</summary>
    static T Add<T>(string name, Transform parent, params (string, object)[] values) where T : Component
    {
        var go = new GameObject(name);
        // Deactivated before AddComponent so the component does not wake until Set has filled its
        // fields; reactivating the object then wakes it with those values in place.
        go.SetActive(false);
        go.transform.SetParent(parent);
        T c = Set(go.AddComponent<T>(), values);
        go.SetActive(true);
        return c;
    }

    /// <summary>The program started, with a "quality" bundle holding the given files, and the quality back at
    /// its default (both are static).</summary>
    static void Start(params string[] files)
    {
        GameHost.Start();
        // Each file written into this folder holds the text "Standard", which is also the shader
        // name passed to Shader.Include.
        string bundle = Path.Combine(GameHost.DataPath, "StreamingAssets", "AssetBundle", "quality");
        Directory.CreateDirectory(bundle);
        foreach (string f in files) File.WriteAllText(Path.Combine(bundle, f), "Standard");
        Shader.Include("Standard");
        // CurrentQuality is static, so it is reset here to keep a quality chosen by an earlier
        // test from carrying over.
        Quality.CurrentQuality = Quality.DefaultQuality;
    }

    /// <summary>
    /// Splits the pairs into the parallel arrays qualitySettingKeys and qualitySettingValues, which
    /// match by index; Add sets both before the Quality wakes.
    /// </summary>
    static Quality NewQuality(params (string key, QualitySetting setting)[] settings) =>
        Add<Quality>("Quality", null, ("qualitySettingKeys", settings.Select(s => s.key).ToArray()),
            ("qualitySettingValues", settings.Select(s => s.setting).ToArray()));

    /// <summary>
    /// The inner Set runs first and gives every setting an empty additionLights array, so a
    /// caller's own additionLights pair replaces it.
    /// </summary>
    static QualitySetting Setting(params (string, object)[] values) =>
        Set(Set(new QualitySetting(), ("additionLights", new AdditionLight[0])), values);

    static QualityScene SceneWithCubemap()
    {
        var scene = ScriptableObject.CreateInstance<QualityScene>();
        scene.EnableReflectionCubemap = true;
        // A new QualityScene already holds a ReflectionCubemap to fill in place; ("quality",
        // "sky") matches the sky.cubemap file that the tests pass to Start.
        scene.ReflectionCubemap.AssetID = new AssetID("quality", "sky");
        return scene;
    }

    [Fact]
    public void Q1_LuaSwitchesQualityAndTheActiveSettingLandsInTheEngine()
    {
        Start("sky.cubemap");
        QualityScene scene = SceneWithCubemap();
        scene.EnableTopLight = true; scene.TopLightRange = 6; scene.TopLightIntensity = 0.8f; scene.TopLightPower = 2;
        var bloom = ScriptableObject.CreateInstance<QualityBloom>();
        bloom.Intensity = 1.5f; bloom.BlurIterations = 3;
        var lights = new GameObject("Lights").transform;
        // Sun is named in the High setting and Lamp is not; both sit under Lights, which is then
        // parented to the Quality, and the lamp is expected to end up inactive under High.
        Light sun = Add<Light>("Sun", lights), lamp = Add<Light>("Lamp", lights);
        AdditionLight addition = Add<AdditionLight>("Addition", lights);
        var ambient = new Color(0.3f, 0.2f, 0.1f, 1);
        Quality quality = NewQuality(
            ("High", Setting(("scene", scene), ("bloom", bloom), ("sun", sun), ("additionLights", new[] { addition }), ("ambientLight", ambient))),
            ("Low", Setting()));
        lights.SetParent(quality.transform);
        Engine.Step();

        // The cubemap arrives asynchronously, so the test polls RunUntil, with a bound of 10, for
        // the global texture instead of asserting at once.
        GameHost.Lua("Crystal.Quality.CurrentQuality = 'High'");
        Assert.True(Engine.RunUntil(() => Shader.GetGlobalTexture("CSL_GReflectionCubemap0") != null, 10));
        Assert.Equal("High", GameHost.Eval("Crystal.Quality.CurrentQuality"));
        Assert.Equal("sky", Shader.GetGlobalTexture("CSL_GReflectionCubemap0").name);
        Assert.Equal(ambient, RenderSettings.ambientLight);
        Assert.True(sun.gameObject.activeSelf && addition.gameObject.activeSelf);
        Assert.False(lamp.gameObject.activeSelf);
        // The addition light was given no colour, and slot 0's global colour is expected to be
        // white while High is active.
        Assert.Equal(Color.white, Shader.GetGlobalColor("CSL_GAdditionLightColor0"));
        Assert.True(TopLightProjector.Enabled);
        // These are the scene's TopLightRange 6, TopLightIntensity 0.8 and TopLightPower 2, copied
        // to the static projector.
        Assert.Equal((6f, 0.8f, 2f), (TopLightProjector.Range, TopLightProjector.Intensity, TopLightProjector.Power));
        var effect = Camera.main.GetComponent<PostEffectBloom>();
        Assert.True(effect.enabled);
        // The bloom's intensity and blurIterations are private fields, read through Get and
        // expected to equal the QualityBloom's 1.5 and 3.
        Assert.Equal((1.5f, 3), ((float)Get(effect, "intensity"), (int)Get(effect, "blurIterations")));

        // Low has no scene, bloom, sun or addition lights, so everything High switched on is
        // expected to be switched off again.
        GameHost.Lua("Crystal.Quality.CurrentQuality = 'Low'");
        // The active setting is the very object stored at index 1 of qualitySettingValues, not a
        // copy of it.
        Assert.Same(Quality.GetActiveQualitySetting(), ((QualitySetting[])Get(quality, "qualitySettingValues"))[1]);
        Assert.Null(Shader.GetGlobalTexture("CSL_GReflectionCubemap0"));
        Assert.False(sun.gameObject.activeSelf || addition.gameObject.activeSelf || effect.enabled);
        Assert.Equal(Color.black, Shader.GetGlobalColor("CSL_GAdditionLightColor0"));
        // Low sets no ambient colour, and white is expected in its place.
        Assert.Equal(Color.white, RenderSettings.ambientLight);
    }

    [Fact]
    public void Q1_SettingBuiltThroughItsPropertiesIsActivated()
    {
        Start("sky.cubemap", "skin.cubemap");
        var scene = ScriptableObject.CreateInstance<QualityScene>();
        scene.EnableReflectionCubemap = true;
        // Unlike SceneWithCubemap, this assigns a new UnreferenceCubmapField through the property.
        scene.ReflectionCubemap = new UnreferenceCubmapField { AssetID = new AssetID("quality", "sky") };
        var character = ScriptableObject.CreateInstance<QualityCharacter>();
        character.EnableReflectionCubemap = true;
        character.ReflectionCubemap = new UnreferenceCubmapField { AssetID = new AssetID("quality", "skin") };
        NewQuality(("High", new QualitySetting { Scene = scene, Character = character, Bloom = ScriptableObject.CreateInstance<QualityBloom>() }));
        Engine.Step();

        GameHost.Lua("Crystal.Quality.CurrentQuality = 'High'");
        // The scene cubemap is expected in global slot 0 and the character cubemap in slot 1.
        Engine.Run(5);
        Assert.Equal("sky", Shader.GetGlobalTexture("CSL_GReflectionCubemap0")?.name);
        Assert.Equal("skin", Shader.GetGlobalTexture("CSL_GReflectionCubemap1")?.name);
        Assert.True(Camera.main.GetComponent<PostEffectBloom>()?.enabled);

        // The setting has no addition lights; a renderer's block still takes its ambient light.
        var rock = new GameObject("Rock", typeof(RendererMaterialPropertyBlock));
        // GameHost.ComHandle gives a handle for the component, and the Lua GetCom call turns it
        // back into the component for ActivityRendererQuality.
        GameHost.Lua("Crystal.Quality.ActivityRendererQuality('High', WelveZo.ComponentToLua_Crystal_RendererMaterialPropertyBlock.GetCom(" +
            $"{GameHost.ComHandle(rock.GetComponent<RendererMaterialPropertyBlock>())}))");
        var block = new MaterialPropertyBlock();
        rock.GetComponent<Renderer>().GetPropertyBlock(block);
        // The setting sets no ambientLight, yet the block is still written and holds white.
        Assert.Equal(Color.white, block.GetColor(Shader.PropertyToID("glstate_lightmodel_ambient")));
    }

    [Fact]
    public void Q1_CubemapOfAnEarlierSwitchStillLoadingIsDropped()
    {
        Start("sky.cubemap");
        NewQuality(("High", Setting(("scene", SceneWithCubemap()))), ("Low", Setting()));
        Engine.Step();
        // Both assignments run in one chunk before any step, so High's sky cubemap is still
        // loading when Low becomes current.
        GameHost.Lua("Crystal.Quality.CurrentQuality = 'High'; Crystal.Quality.CurrentQuality = 'Low'");
        Engine.Run(10);
        // After 10 steps the late sky cubemap must still not appear in slot 0.
        Assert.Null(Shader.GetGlobalTexture("CSL_GReflectionCubemap0"));
    }

    [Fact]
    public void Q1_QualityRendererTakesTheMaterialAndLightsOfItsQuality()
    {
        Start("low.mat", "high.mat");
        var sun = Add<Light>("Sun", null);
        // The colour (1, 0.5, 0, 1) times intensity 2 gives the (2, 1, 0, 2) expected in
        // _LightColor0 below, alpha included.
        sun.type = LightType.Directional; sun.color = new Color(1, 0.5f, 0, 1); sun.intensity = 2;
        // A light facing down yields Vector3.up in _WorldSpaceLightPos0, the direction toward the
        // light.
        sun.transform.forward = Vector3.down;
        NewQuality(("High", Setting(("sun", sun), ("ambientLight", Color.red))));
        Engine.Step();
        var config = ScriptableObject.CreateInstance<QualityMaterialConfig>();
        // matKeys and matValues match by index: "Low" loads low.mat and "High" loads high.mat from
        // the quality bundle.
        Set(config, ("matKeys", new[] { "Low", "High" }),
            ("matValues", new[] { new UnreferenceMaterialField { AssetID = new AssetID("quality", "low") }, new UnreferenceMaterialField { AssetID = new AssetID("quality", "high") } }));
        var go = new GameObject("Rock");
        go.SetActive(false);
        // The Renderer read on the next line comes with this component; nothing else adds one to
        // the object.
        go.AddComponent<RendererMaterialPropertyBlock>();
        var renderer = go.GetComponent<Renderer>();
        QualityRenderer qr = Set(go.AddComponent<QualityRenderer>(), ("materialConfig", config));
        go.SetActive(true);

        GameHost.Lua("Crystal.Quality.CurrentQuality = 'High'");
        // IsLoading turns false once the material for the current quality has been loaded.
        Assert.True(Engine.RunUntil(() => !qr.IsLoading, 10));
        Assert.Equal("high", renderer.sharedMaterial.name);

        // A fixed quality other than the global one cleans the block; the global one fills it.
        qr.FixedQuality = "Low";
        Assert.True(Engine.RunUntil(() => renderer.sharedMaterial.name == "low", 10));
        var block = new MaterialPropertyBlock();
        renderer.GetPropertyBlock(block);
        Assert.False(block.HasProperty(Shader.PropertyToID("_LightColor0")));
        // Going back to the global quality refills the block with no wait; the checks that follow
        // read it straight away.
        qr.FixedQuality = "High";
        renderer.GetPropertyBlock(block);
        Assert.Equal(Color.red, block.GetColor(Shader.PropertyToID("glstate_lightmodel_ambient")));
        Assert.Equal(new Color(2, 1, 0, 2), block.GetColor(Shader.PropertyToID("_LightColor0")));
        Near(Vector3.up, block.GetVector(Shader.PropertyToID("_WorldSpaceLightPos0")));

        // A script puts a quality's lights on a copy's block and takes them off; the original keeps its own block.
        var stone = new GameObject("Stone", typeof(RendererMaterialPropertyBlock));
        // Only the copy is handed to Lua; the original Stone is used to show its own block is
        // untouched.
        var copy = UnityEngine.Object.Instantiate(stone).GetComponent<RendererMaterialPropertyBlock>();
        GameHost.Lua($"stone = WelveZo.ComponentToLua_Crystal_RendererMaterialPropertyBlock.GetCom({GameHost.ComHandle(copy)}) " +
            "Crystal.Quality.ActivityRendererQuality('High', stone)");
        copy.GetComponent<Renderer>().GetPropertyBlock(block);
        Assert.Equal(new Color(2, 1, 0, 2), block.GetColor(Shader.PropertyToID("_LightColor0")));
        stone.GetComponent<Renderer>().GetPropertyBlock(block);
        Assert.True(block.isEmpty);
        // stone here is the Lua global holding the copy, and deactivating clears the quality's
        // light values from that copy's block.
        GameHost.Lua("Crystal.Quality.DeactivityRendererQuality(stone)");
        copy.GetComponent<Renderer>().GetPropertyBlock(block);
        Assert.False(block.HasProperty(Shader.PropertyToID("_LightColor0")));
    }

    [Fact]
    public void Q2_LuaSetsAndRemovesPropertiesOfTheRenderersBlock()
    {
        Start();
        var go = new GameObject("Rock");
        var pb = go.AddComponent<RendererMaterialPropertyBlock>();
        // The component is registered in LuaObjectPool under its GameObject's handle, and the
        // returned handle is what the Lua calls take.
        int handle = LuaObjectPool.singleton().AddComponent(LuaObjectPool.singleton().FindOrAddGameObjectHandle(go), pb);
        int glow = Shader.PropertyToID("_Glow"), tint = Shader.PropertyToID("_Tint"), mask = Shader.PropertyToID("_Mask");
        GameHost.Lua($"local B = CALNORIX.RendererMaterialPropertyBlockToLua; B.SetFloat({handle}, {glow}, 0.5); " +
            $"B.SetColor({handle}, {tint}, {{r=1, g=0, b=0, a=1}}); B.SetTexture({handle}, {mask}, nil)");
        var block = new MaterialPropertyBlock();
        go.GetComponent<Renderer>().GetPropertyBlock(block);
        Assert.Equal((0.5f, Color.red), (block.GetFloat(glow), block.GetColor(tint)));

        // Only _Glow is removed; _Tint keeps its red.
        GameHost.Lua($"CALNORIX.RendererMaterialPropertyBlockToLua.RemoveFloat({handle}, {glow})");
        go.GetComponent<Renderer>().GetPropertyBlock(block);
        Assert.False(block.HasProperty(glow) || block.HasProperty(mask));
        Assert.Equal(Color.red, block.GetColor(tint));
    }

    [Fact]
    public void Q2_AdditionLightWritesItsGlobalsAndClearsItsColourWhenDisabled()
    {
        Start();
        // Layer Light2 picks the globals ending in 2; red at intensity 2 gives (2, 0, 0, 2).
        AdditionLight light = Add<AdditionLight>("Addition", null, ("layer", AdditionLight.LightLayer.Light2), ("color", Color.red), ("intensity", 2f));
        // Facing +x gives (-1, 0, 0) in CSL_GAdditionLightDir2, the direction toward the light.
        light.transform.forward = Vector3.right;
        // Refresh is called by hand so that the turned transform is written out before the globals
        // are read.
        light.Refresh();
        Assert.Equal(new Color(2, 0, 0, 2), Shader.GetGlobalColor("CSL_GAdditionLightColor2"));
        Near(new Vector3(-1, 0, 0), Shader.GetGlobalVector("CSL_GAdditionLightDir2"));
        light.enabled = false;
        // Disabling the component writes black into its colour global at once, with no step in
        // between.
        Assert.Equal(Color.black, Shader.GetGlobalColor("CSL_GAdditionLightColor2"));
    }

    [Fact]
    public void Q3_BloomRunsItsPassesWithTheQualitySettings()
    {
        Start();
        var config = ScriptableObject.CreateInstance<QualityBloom>();
        config.DownSampleQuality = PostEffectBloom.DownSampleQuality.Low; config.DownSampleMultiple = 2;
        config.BlurQuality = PostEffectBloom.BlurQuality.High; config.BlurIterations = 2;
        config.Threshhold = 0.5f; config.Intensity = 1.5f; config.BlurSpread = 2;
        // Graphics.blits counts are taken before the step, so only the blits from this one frame
        // are checked.
        QualityBloomHandle.ActivitySetting(config);
        int before = Graphics.blits.Count;
        Engine.Step();

        var blits = Graphics.blits.Skip(before).ToList();
        // One pass, then the pair 6 and 7 once for each of the two BlurIterations, then pass 0 as
        // the sixth and last blit.
        Assert.Equal(new[] { 1, 6, 7, 6, 7, 0 }, blits.Select(b => b.pass));
        // All five blits before the last write to 640 by 360 targets.
        Assert.All(blits.Take(5), b => Assert.Equal((640, 360), (b.destination.width, b.destination.height)));
        // z is 0 on the first blit, then BlurSpread 2 times the iteration number, 1 then 2, giving
        // 2, 2, 4, 4.
        Assert.Equal(new[] { 0f, 2, 2, 4, 4 }, blits.Take(5).Select(b => b.material.GetVector("_Parameter").z));
        // x and y are Threshhold 0.5 and Intensity 1.5; z keeps 4, the value from the last blur
        // blit.
        Assert.Equal(new Vector4(0.5f, 1.5f, 4, 0), blits[5].material.GetVector("_Parameter"));
        // The last blur target becomes the final blit's _Bloom texture, and that blit's
        // destination is null.
        Assert.Same(blits[4].destination, blits[5].material.GetTexture("_Bloom"));
        Assert.Null(blits[5].destination);
    }
}
