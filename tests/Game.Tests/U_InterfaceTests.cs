using System.Collections.Generic;
using System.Reflection;
using CALNORIX;
using FishAnimation;
using UnityEngine;
using WelveZo;
using Xunit;

public class U_InterfaceTests
{
    // UI Root / Camera (UI camera, ortho size 1: one unit per pixel) and a main camera at z = -10.
    static Camera BuildUi(out Transform uiCamera)
    {
        var root = new GameObject("UI Root", typeof(UIRoot));
        var cam = new GameObject("Camera", typeof(Camera), typeof(UICamera));
        cam.tag = "GuiCamera";
        cam.transform.SetParent(root.transform, false);
        cam.GetComponent<Camera>().orthographic = true;
        cam.GetComponent<Camera>().orthographicSize = 1f;
        uiCamera = cam.transform;
        var main = new GameObject("Main Camera", typeof(Camera));
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0f, 0f, -10f);
        return main.GetComponent<Camera>();
    }

    static void SetField(object o, string name, object value) =>
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

    [Fact]
    public void U5_FishAnim_shows_frames_one_to_three_in_order()
    {
        Engine.Reset();
        var fish = new GameObject("fish", typeof(UISprite));
        fish.AddComponent<FishAnim>().type = 2;
        var shown = new List<string>();
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            string name = fish.GetComponent<UISprite>().spriteName;
            if (shown.Count == 0 || shown[shown.Count - 1] != name) shown.Add(name);
        }
        Assert.Equal(new[] { "", "2-1", "2-2", "2-3", "2-1", "2-2", "2-3" }, shown);
    }

    [Fact]
    public void U7_FullTextureAdaptation_sizes_the_texture_to_cover_the_screen()
    {
        Engine.Reset();
        Screen.width = 1280; Screen.height = 720;
        BuildUi(out Transform uiCamera);
        var holder = new GameObject("holder");
        holder.transform.SetParent(uiCamera, false);
        holder.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        var bg = new GameObject("bg", typeof(UITexture));
        bg.transform.SetParent(holder.transform, false);
        bg.GetComponent<UITexture>().SetDimensions(1024, 1024);
        bg.AddComponent<FullTextureAdaptation>();
        Engine.Step();
        // The wider screen sets the ratio: 1280 wide on screen, through the parent's half scale.
        Assert.Equal(2560, bg.GetComponent<UITexture>().width);
        Assert.Equal(2560, bg.GetComponent<UITexture>().height);
    }
}
