using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALNORIX;
using UnityEngine;
using WelveZo;
using Xunit;

public class O_ObjectsTests
{
    static int Handle(GameObject go) => LuaObjectPool.singleton().NewGameObject(go);
    static int ComHandle(Component c) => LuaObjectPool.singleton().AddComponent(Handle(c.gameObject), c);
    static void Set(object o, string field, object value)
    {
        FieldInfo f = o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        f.SetValue(o, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
    }
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
    static Transform Child(Transform parent, string name) { var t = new GameObject(name).transform; t.parent = parent; return t; }

    [Fact]
    public void O2_Lua_TransformByTarget_follows_on_chosen_axes_TransformLocker_and_enable_RoundRotation_FaceToCamera()
    {
        GameHost.Start();
        var target = new GameObject("target");
        var follower = new GameObject("follower").AddComponent<TransformByTarget>();
        var locker = new GameObject("locked").AddComponent<TransformLocker>();
        Set(locker, "lockEulerAngles", 1);
        GameHost.Lua($@"local T, c = WelveZo.TransformByTargetToLua, {ComHandle(follower)}
            T.SetTarget(c, {Handle(target)}) T.SetSyncPositionY(c, 0) T.SetPositionOffset(c, {{x=1,y=0,z=0}})
            WelveZo.TransformLockerToLua.SetEulerAngles({ComHandle(locker)}, {{x=0,y=90,z=0}})");
        target.transform.position = new Vector3(5, 7, 9);
        follower.transform.position = new Vector3(0, 2, 0);
        Engine.Step();
        Assert.Equal(new Vector3(6, 2, 9), follower.transform.position);
        Assert.Equal(90, locker.transform.localEulerAngles.y, 3);

        int com = ComHandle(follower);
        GameHost.Lua($"WelveZo.MonoBehaviourToLua.SetEnable({com}, 0)");
        Assert.Equal(0L, Convert.ToInt64(GameHost.Eval($"WelveZo.MonoBehaviourToLua.GetEnable({com})")));
        target.transform.position = Vector3.zero;
        Engine.Step();
        Assert.Equal(new Vector3(6, 2, 9), follower.transform.position);

        var spin = new GameObject("spin").AddComponent<RoundRotation>();
        GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        var face = new GameObject("face").AddComponent<FaceToCamera>();
        Engine.Run(30);
        Assert.Equal(120, spin.transform.localEulerAngles.y, 2);
        Near(new Vector3(-1, 0, 0), face.transform.forward);
    }

    // A role with a wing mount and a skeleton, and a weapon whose skinned mesh is bound to its own bones.
    static (RoleCombine role, Transform back, Transform[] skeleton, SkinnedMeshRenderer weapon, Transform[] weaponBones) Role(string name)
    {
        var role = new GameObject(name).AddComponent<RoleCombine>();
        Transform back = Child(role.transform, "back"), root = Child(role.transform, "skeleton");
        Transform hip = Child(root, "hip"), hand = Child(hip, "hand");
        Set(role, "combineObjs", new[]
        {
            new RoleCombine.CombineData { key = "wing", root = back.gameObject, type = RoleCombine.CombeineType.Attach },
            new RoleCombine.CombineData { key = "weapon", root = root.gameObject, type = RoleCombine.CombeineType.Skinned },
        });
        var weapon = new GameObject("sword");
        Transform wHip = Child(weapon.transform, "hip"), wHand = Child(wHip, "hand");
        var smr = Child(weapon.transform, "mesh").gameObject.AddComponent<SkinnedMeshRenderer>();
        smr.bones = new[] { wHand, wHip };
        smr.rootBone = wHip;
        return (role, back, new[] { root, hip, hand }, smr, new[] { wHand, wHip });
    }

    [Fact]
    public void O5_RoleCombine_attaches_rebinds_skinned_bones_by_name_and_restores_them_on_Clear()
    {
        GameHost.Start();
        var (role, back, skeleton, weapon, own) = Role("hero");
        int com = ComHandle(role);
        Assert.Equal(true, GameHost.Eval($"WelveZo.ComponentToLua_RoleCombine.GetCom({com}) ~= nil"));
        Assert.Equal(true, GameHost.Eval($"WelveZo.ComponentToLua_RoleCombine.GetCom({ComHandle(back.gameObject.AddComponent<BoxCollider>())}) == nil"));

        var wing = new GameObject("wing");
        wing.transform.position = new Vector3(3, 3, 3);
        RoleCombineToLua.ChangeWing(com, Handle(wing));
        RoleCombineToLua.ChangeWeapon(com, Handle(weapon.transform.parent.gameObject));
        Assert.Same(back, wing.transform.parent);
        Assert.Equal(back.position, wing.transform.position);
        Assert.Same(role.transform, weapon.transform.parent.parent);
        Assert.Equal(new[] { skeleton[2], skeleton[1] }, weapon.bones);
        Assert.Same(skeleton[0], weapon.rootBone);

        RoleCombineToLua.Clear(com);
        Assert.Equal(own, weapon.bones);
        Assert.Same(own[1], weapon.rootBone);
    }
}
