/*
 * Creates, caches and drives UI particle effects described by an editor-configured array of
 * entries, each matched by its effectsign. Begin entries are instantiated once in Awake and
 * switched on or off later. Play entries are loaded through ResourceManager on their first
 * PlayEffect call and then reused as one instance. Ready entries keep the loaded prefab and spawn
 * a new numbered instance under the caller's parent on every call. Every instance gets an
 * EffectControl and a UIEffectPanel set up from its entry's loop, layer and render-queue settings,
 * and load callbacks share the tracking lists and dictionaries with later PlayEffect calls.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CALNORIX
{
    public class UIEffectTool : MonoBehaviour
    {
        /// <summary>
        /// Always sets IsLooping on the instance's EffectControl; Once leaves whatever looping
        /// setting the control already has.
        /// </summary>
        public enum PlayType
        {
            Always = 0,
            Once,
        }

        /// <summary>
        /// Mapped one-to-one onto UIEffectPanel.Type and applied together with paneloffset as the
        /// instance's render-queue placement.
        /// </summary>
        public enum PanelType
        {
            Same = 0,   //同级
            Above,      //高级
            Below,      //低级
        }

        /// <summary>
        /// Selects how PlayEffect treats a matching entry: Begin uses the instance made in Awake,
        /// Play loads once and keeps one shared instance, and Ready caches the prefab and creates a
        /// fresh instance for every request.
        /// </summary>
        public enum LoadType
        {
            Begin = 0,  //起动就加载的特效
            Play = 1,   //播放加载的特效
            Ready = 2,  //预先加载要用的特效(原地播放)
        }
        //策划编辑器上要显示的特效数据
        [SerializeField]
        public EffectData[] effectObjs;
        /// <summary>
        /// Set in OnDestroy; both load callbacks check it, so a load that finishes after this
        /// component is destroyed creates nothing.
        /// </summary>
        bool m_Destroyed = false;

        /// <summary>
        /// Keyed by effectsign for Play entries and by numbered instance name for Ready instances;
        /// PlayEffect subscribes the matching handler to FinishEvent when it starts an effect, and
        /// the Begin path never reads it.
        /// </summary>
        public Dictionary<string, System.Action> onFinished = new Dictionary<string, System.Action>();

        //记忆已经加载过的特效key
        List<string> LoadCompeleteEffect = new List<string>();
        /// <summary>
        /// One editor-configured effect, found by PlayEffect through effectsign. effect is the
        /// source prefab only for Begin entries, root is the parent for Begin and Play instances,
        /// panel is the fallback UIPanel, and ResPath is a format string whose {0} receives
        /// AssetName. loadcomeffect is overwritten with the EffectControl of each instance created
        /// from the entry, Ready instances included, so it holds the latest one.
        /// </summary>
        [System.Serializable]
        public class EffectData
        {
            //特效加载类型
            [SerializeField]
            public LoadType type;
            //加载的key
            [SerializeField]
            public string key;
            //播放的类型
            [SerializeField]
            public PlayType playtype;
            //播放的key
            [SerializeField]
            public string playkey;
            //已经加载好的特效或者加载时要使用的特效
            [SerializeField]
            public GameObject effect;
            //特效的标识
            [SerializeField]
            public string effectsign;
            //要加载到的父节点
            [SerializeField]
            public GameObject root;
            //特效显示类型
            [SerializeField]
            public PanelType paneltype;
            //特效显示类型的key
            [SerializeField]
            public string panelkey;
            //特效显示类型的偏移值
            [SerializeField]
            public int paneloffset;
            //加载特效的key
            [SerializeField]
            public string AssetName;
            //加载特效的assetbundle包名
            [SerializeField]
            public string BundleName;
            //用于Lua层加载的特效id -1为不启用
            [SerializeField]
            public int effectId;
            //特效路劲
            [SerializeField]
            public string ResPath = "effect/{0}.prefab";
            //全使用uieffectpanel
            [SerializeField]
            public UIPanel panel;

            //特效加载完成后的EffectControl引用
            public Nirvana.EffectControl loadcomeffect;
            //预加载的特效的预制件
            public GameObject preloadeffect;

            //自由加载(不用在内存里保存)
            [SerializeField]
            public bool freeLoad = true;
        }

        //设置开始的时候特效的开关
        public void SetBeginEffectOnOrOff(bool state)
        {
            // Only Begin entries whose instance was created in Awake are touched; entries skipped
            // there have no loadcomeffect and are passed over. Turning on activates the object and
            // calls Play, while turning off only deactivates it.
            for (int i = 0; i != effectObjs.Length; i++)
            {
                // Play and Ready entries are ignored here even when an instance of theirs exists.
                if (effectObjs[i].type == LoadType.Begin)
                {
                    if (effectObjs[i].loadcomeffect != null)
                    {
                        effectObjs[i].loadcomeffect.gameObject.SetActive(state);
                        if (state)
                        {
                            effectObjs[i].loadcomeffect.Play();
                        }
                    }
                }
            }
        }

        //起动阶段的特效加载在这里进行
        void Awake()
        {
            // Instantiates each Begin entry under its root, names it with effectsign, configures
            // it like the other paths do, and leaves it inactive until SetBeginEffectOnOrOff turns
            // it on.
            for (int i = 0; i != effectObjs.Length; i++)
            {
                //特效加载类型为0
                if (effectObjs[i].type == LoadType.Begin)
                {
                    //加载的特效预制件为空
                    if (effectObjs[i].effect == null)
                    {
                        // Without a source prefab nothing is created, and loadcomeffect stays null
                        // for this entry.
                        continue;
                    }

                    //加载的特效放置的父节点为空
                    if (effectObjs[i].root == null)
                    {
                        // A missing root also skips the entry, because the instance would have no
                        // parent to be placed under.
                        continue;
                    }

                    GameObject effect_ = GameObject.Instantiate(effectObjs[i].effect) as GameObject;
                    // The local transform is reset after parenting, so the effect sits on the
                    // root's origin with unit scale whatever values the prefab carried.
                    effect_.transform.parent = effectObjs[i].root.transform;
                    effect_.transform.localPosition = Vector3.zero;
                    effect_.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    effect_.transform.localScale = Vector3.one;
                    effect_.name = effectObjs[i].effectsign;

                    // Begin instances always layer against the entry's configured panel; the panel
                    // arguments of PlayEffect never apply to them.
                    UIEffectPanel pane_ = effect_.AddComponent<UIEffectPanel>();
                    pane_.m_Panel = effectObjs[i].panel;

                    //查看有无effectcontrol组件
                    Nirvana.EffectControl eff_ = effect_.GetComponent<Nirvana.EffectControl>();
                    // A prefab that already has an EffectControl keeps it; otherwise one is added,
                    // so every instance can be played and stopped the same way.
                    if (eff_ == null)
                    {
                        eff_ = effect_.AddComponent<Nirvana.EffectControl>();
                    }
                    //特效播放类型
                    if (effectObjs[i].playtype == PlayType.Always)
                    {
                        eff_.IsLooping = true;
                    }
                    //记录特效的脚本引用
                    effectObjs[i].loadcomeffect = eff_;

                    //同级
                    if (effectObjs[i].paneltype == PanelType.Same)
                    {
                        pane_.m_LayerType = UIEffectPanel.Type.Same;
                    }
                    //高级
                    if (effectObjs[i].paneltype == PanelType.Above)
                    {
                        pane_.m_LayerType = UIEffectPanel.Type.Above;
                    }
                    //低级
                    if (effectObjs[i].paneltype == PanelType.Below)
                    {
                        pane_.m_LayerType = UIEffectPanel.Type.Below;
                    }
                    //偏移值
                    pane_.m_RenderQueueOffset = effectObjs[i].paneloffset;
                    // Left inactive after setup. SetBeginEffectOnOrOff(true) activates and plays
                    // it, whereas PlayEffect on a Begin key calls Play without activating the
                    // object.
                    effect_.SetActive(false);
                }
            }
        }

        void Start()
        {

        }
        //设置播放完成的委托
        public void SetOnFinished(string eventName, System.Action del)
        {
            // Replaces any earlier handler under the same name. The name is an effectsign for Play
            // entries or a numbered instance name for Ready instances, and the handler is only
            // subscribed the next time PlayEffect starts that effect.
            onFinished[eventName] = del;
        }

        void OnDestroy()
        {
            m_Destroyed = true;
        }
        //播放特效
        public string PlayEffect(string key, bool play, GameObject parent, GameObject panel, LuaInterface.LuaFunction func, bool enable, GameObject root_panel = null)
        {
            // Finds the first entry whose effectsign equals key; every branch for a matching entry
            // returns, so later entries with the same sign are never reached. The result is the
            // name the caller passes back later: effectsign for Begin and Play, a numbered
            // instance name for Ready, or empty when nothing could be started. When no entry
            // matches, key is tried as an instance name made earlier by the Ready path.
            for (int i = 0; i != effectObjs.Length; i++)
            {
                string respath_ = effectObjs[i].ResPath;
                if (key == effectObjs[i].effectsign)
                {
                    //---类型为begin的特效可以直接播放---
                    if (effectObjs[i].type == LoadType.Begin)
                    {
                        if (play)
                        {
                            effectObjs[i].loadcomeffect.Reset();
                            effectObjs[i].loadcomeffect.Play();
                        }
                        else
                        {
                            // Stop leaves the object active; hiding a Begin effect needs
                            // SetBeginEffectOnOrOff(false).
                            effectObjs[i].loadcomeffect.Stop();
                        }

                        return effectObjs[i].effectsign;
                    }


                    if (effectObjs[i].type == LoadType.Play)
                    {
                        // The list holds keys of Play entries whose instance was created by a
                        // finished load; a hit means loadcomeffect already points at that
                        // instance, so it is controlled directly instead of loaded again.
                        for (int k = 0; k != LoadCompeleteEffect.Count; k++)
                        {
                            if (key == LoadCompeleteEffect[k])
                            {
                                if (play)
                                {
                                    effectObjs[i].loadcomeffect.Reset();
                                    effectObjs[i].loadcomeffect.Play();

                                    //添加播放结束的监听事件
                                    EffectData ed = effectObjs[i];
                                    // The finish handler registered under effectsign is subscribed
                                    // once playback has started; if none is registered, nothing is
                                    // attached.
                                    if (onFinished.ContainsKey(ed.effectsign))
                                    {
                                        effectObjs[i].loadcomeffect.FinishEvent += onFinished[ed.effectsign];
                                    }
                                }
                                else
                                {
                                    effectObjs[i].loadcomeffect.Stop();
                                }

                                return effectObjs[i].effectsign;
                            }
                        }

                        // With the default template and AssetName fx_a, the path becomes
                        // effect/fx_a.prefab.
                        string loadpath_ = string.Format(respath_, effectObjs[i].AssetName);

                        // An empty asset name or template means there is nothing to load, and the
                        // empty return tells the caller that no effect was started.
                        if (effectObjs[i].AssetName == string.Empty || respath_ == string.Empty)
                        {
                            return string.Empty;
                        }

                        // The callback captures the loop variable i, which keeps this entry's
                        // index because the method returns right after this call and i is never
                        // advanced. freeLoad is passed to ResourceManager as given.
                        MonoSingleton<ResourceManager>.Singleton().LoadObject(loadpath_, delegate (UnityEngine.Object obj)
                        {
                            // A null object ends the callback without marking the key as loaded,
                            // so a later PlayEffect requests the load again.
                            if (obj == null)
                            {
                                return;
                            }
                            // The component may have been destroyed while the load was
                            // outstanding; in that case nothing is instantiated.
                            if (m_Destroyed)
                            {
                                return;
                            }
                            //加载期间重复播放的 不再实例化 只改变已加载特效的状态
                            if (LoadCompeleteEffect.Contains(key))
                            {
                                // When two requests started loads before either finished, the
                                // first callback creates the instance. Later callbacks recurse
                                // into PlayEffect, which now takes the already-loaded branch and
                                // only applies this request's play or stop.
                                PlayEffect(key, play, parent, panel, func, enable, root_panel);
                                return;
                            }
                            // Unlike Ready instances, Play instances go under the entry's root,
                            // not the caller's parent; without a root the loaded object is
                            // dropped.
                            if (effectObjs[i].root == null)
                            {
                                return;
                            }
                            // Clipping to a caller panel needs that panel; if it is missing, the
                            // effect is not created and the key stays unloaded.
                            if (enable && panel == null)
                            {
                                return;
                            }

                            GameObject loadeffect_ = obj as GameObject;
                            GameObject effect_ = GameObject.Instantiate(loadeffect_) as GameObject;

                            effect_.transform.parent = effectObjs[i].root.transform;
                            effect_.transform.localPosition = Vector3.zero;
                            effect_.transform.localRotation = Quaternion.Euler(Vector3.zero);
                            effect_.transform.localScale = Vector3.one;
                            // The instance is named by key, which here equals the entry's
                            // effectsign.
                            effect_.name = key;

                            //查看有无effectcontrol组件
                            Nirvana.EffectControl eff_ = effect_.GetComponent<Nirvana.EffectControl>();
                            if (eff_ == null)
                            {
                                eff_ = effect_.AddComponent<Nirvana.EffectControl>();
                            }
                            UIEffectPanel pane_ = null;
                            //粒子面板开关
                            if (enable)
                            {
                                // With enable, the effect is clipped to the caller's panel through
                                // UIEffectClip and layered against it. With only a panel it is
                                // layered without clipping, and with neither it falls back to the
                                // entry's configured panel.
                                UIPanel panel_ = panel.GetComponent<UIPanel>();
                                UIEffectClip clip__ = effect_.AddComponent<UIEffectClip>();
                                clip__.panel = panel_;
                                pane_ = effect_.AddComponent<UIEffectPanel>();
                                pane_.m_Panel = panel_;
                            }
                            else if (panel != null)
                            {
                                UIPanel panel_ = panel.GetComponent<UIPanel>();

                                pane_ = effect_.AddComponent<UIEffectPanel>();
                                pane_.m_Panel = panel_;
                            }
                            else
                            {
                                pane_ = effect_.AddComponent<UIEffectPanel>();
                                pane_.m_Panel = effectObjs[i].panel;
                            }
                            //添加根面板检测 用于战斗切换
                            if (root_panel != null)
                            {
                                // root_panel is optional and is only recorded on the
                                // UIEffectPanel; it does not replace m_Panel.
                                UIPanel panel_ = root_panel.GetComponent<UIPanel>();
                                pane_.root_Panel = panel_;
                            }

                            //特效播放类型
                            if (effectObjs[i].playtype == PlayType.Always)
                            {
                                eff_.IsLooping = true;
                            }
                            //记录特效的脚本引用
                            effectObjs[i].loadcomeffect = eff_;

                            //同级
                            if (effectObjs[i].paneltype == PanelType.Same)
                            {
                                pane_.m_LayerType = UIEffectPanel.Type.Same;
                            }
                            //高级
                            if (effectObjs[i].paneltype == PanelType.Above)
                            {
                                pane_.m_LayerType = UIEffectPanel.Type.Above;
                            }
                            //低级
                            if (effectObjs[i].paneltype == PanelType.Below)
                            {
                                pane_.m_LayerType = UIEffectPanel.Type.Below;
                            }
                            //偏移值
                            pane_.m_RenderQueueOffset = effectObjs[i].paneloffset;

                            // play also sets the state of a fresh instance: with play false the
                            // instance is created and stopped at once, ready for a later call.
                            if (play)
                            {
                                effectObjs[i].loadcomeffect.Reset();
                                effectObjs[i].loadcomeffect.Play();

                                //添加播放结束的监听事件
                                EffectData ed = effectObjs[i];
                                if (onFinished.ContainsKey(ed.effectsign))
                                {
                                    effectObjs[i].loadcomeffect.FinishEvent += onFinished[ed.effectsign];
                                }
                            }
                            else
                            {
                                effectObjs[i].loadcomeffect.Stop();
                            }

                            // The key is marked only after setup and play or stop are done, so
                            // requests reaching the already-loaded branch find loadcomeffect
                            // pointing at this instance.
                            LoadCompeleteEffect.Add(key);

                        }, effectObjs[i].freeLoad);
                        // Returned whether or not the callback has run yet; the caller uses this
                        // name for later play or stop requests either way.
                        return effectObjs[i].effectsign;
                    }

                    //组件加载并放置
                    if (effectObjs[i].type == LoadType.Ready)
                    {
                        //已经加载且预制件已保存过
                        if (PreEffectData.ContainsKey(key))
                        {
                            // PreEffectData is keyed by numbered instance names, so this only hits
                            // when key itself names a stored instance, which is then reused
                            // instead of spawning a new one.
                            if (play)
                            {
                                //添加播放结束的监听事件
                                PreEffectData[key].Reset();
                                PreEffectData[key].Play();

                                if (onFinished.ContainsKey(key))
                                {
                                    PreEffectData[key].FinishEvent += onFinished[key];
                                }
                            }
                            else
                            {
                                PreEffectData[key].Stop();
                            }

                            return key;
                        }

                        //准备阶段 已加载预制件 但没有以特效播放类型改变状态
                        if (effectObjs[i].effectsign == key)
                        {
                            // key already equals effectsign here, so this block runs for every
                            // matching Ready entry and each path in it returns.
                            string changekey_ = string.Empty;

                            // Ready instances are placed under the caller's parent; without one
                            // nothing is created and an empty name is returned.
                            if (parent == null)
                            {
                                return changekey_;
                            }

                            //已加载预制件
                            if (PreLoadEffect.ContainsKey(key))
                            {
                                // The prefab is cached, so the instance is created right away. A
                                // clipping request without a panel is refused first, which
                                // guarantees that pane_ gets assigned below.
                                if (enable && panel == null)
                                {
                                    return changekey_;
                                }
                                GameObject loadeffect_ = PreLoadEffect[key];
                                GameObject effect_ = GameObject.Instantiate(loadeffect_) as GameObject;

                                effect_.transform.parent = parent.transform;
                                effect_.transform.localPosition = Vector3.zero;
                                effect_.transform.localRotation = Quaternion.Euler(Vector3.zero);
                                effect_.transform.localScale = Vector3.one;

                                // PreLoadIndex counts instances per effectsign starting at 0:
                                // successive calls for key hit name their instances hit0, hit1,
                                // hit2, and these names are the keys used in PreEffectData and
                                // onFinished.
                                if (!PreLoadIndex.ContainsKey(key))
                                {
                                    PreLoadIndex[key] = 0;
                                }
                                else
                                {
                                    PreLoadIndex[key]++;
                                }

                                changekey_ = key + PreLoadIndex[key].ToString();
                                effect_.name = changekey_;

                                //查看有无effectcontrol组件
                                Nirvana.EffectControl eff_ = effect_.GetComponent<Nirvana.EffectControl>();
                                if (eff_ == null)
                                {
                                    eff_ = effect_.AddComponent<Nirvana.EffectControl>();
                                }
                                UIEffectPanel pane_ = null;
                                //粒子面板开关
                                if (enable)
                                {
                                    if (panel != null)
                                    {
                                        UIPanel panel_ = panel.GetComponent<UIPanel>();
                                        UIEffectClip clip__ = effect_.AddComponent<UIEffectClip>();
                                        clip__.panel = panel_;
                                        pane_ = effect_.AddComponent<UIEffectPanel>();
                                        pane_.m_Panel = panel_;
                                    }
                                }
                                else if (panel != null)
                                {
                                    UIPanel panel_ = panel.GetComponent<UIPanel>();

                                    pane_ = effect_.AddComponent<UIEffectPanel>();
                                    pane_.m_Panel = panel_;
                                }
                                else
                                {
                                    pane_ = effect_.AddComponent<UIEffectPanel>();
                                    pane_.m_Panel = effectObjs[i].panel;
                                }

                                //添加根面板检测 用于战斗切换
                                if (root_panel != null)
                                {
                                    UIPanel panel_ = root_panel.GetComponent<UIPanel>();
                                    pane_.root_Panel = panel_;
                                }

                                //特效播放类型
                                if (effectObjs[i].playtype == PlayType.Always)
                                {
                                    eff_.IsLooping = true;
                                }
                                //记录特效的脚本引用
                                effectObjs[i].loadcomeffect = eff_;

                                //同级
                                if (effectObjs[i].paneltype == PanelType.Same)
                                {
                                    pane_.m_LayerType = UIEffectPanel.Type.Same;
                                }
                                //高级
                                if (effectObjs[i].paneltype == PanelType.Above)
                                {
                                    pane_.m_LayerType = UIEffectPanel.Type.Above;
                                }
                                //低级
                                if (effectObjs[i].paneltype == PanelType.Below)
                                {
                                    pane_.m_LayerType = UIEffectPanel.Type.Below;
                                }
                                //偏移值
                                pane_.m_RenderQueueOffset = effectObjs[i].paneloffset;

                                // Registering under the numbered name lets the fallback at the end
                                // of PlayEffect reach this particular instance when the caller
                                // passes that name back.
                                PreEffectData[changekey_] = eff_;

                                if (play)
                                {
                                    // A Lua callback given with a play request becomes this
                                    // instance's finish handler, replacing any handler already
                                    // stored under the same numbered name.
                                    if (func != null)
                                    {
                                        onFinished[changekey_] = delegate ()
                                        {
                                            func.Call();
                                        };
                                    }

                                    //添加播放结束的监听事件
                                    if (onFinished.ContainsKey(changekey_))
                                    {
                                        PreEffectData[changekey_].FinishEvent += onFinished[changekey_];
                                    }
                                    PreEffectData[changekey_].Reset();
                                    PreEffectData[changekey_].Play();
                                }
                                else
                                {
                                    PreEffectData[changekey_].Stop();
                                }

                                return changekey_;
                            }

                            // The prefab is not cached yet. The index is advanced and the numbered
                            // name fixed before loading, so the caller receives the same name the
                            // instance will get when the load callback runs.
                            if (!PreLoadIndex.ContainsKey(key))
                            {
                                PreLoadIndex[key] = 0;
                            }
                            else
                            {
                                PreLoadIndex[key]++;
                            }

                            changekey_ = key + PreLoadIndex[key].ToString();

                            //未加载预制件
                            string load_path_ = string.Format(respath_, effectObjs[i].AssetName);

                            // Nothing can be loaded without an asset name and template, so the
                            // caller gets an empty name.
                            if (effectObjs[i].AssetName == string.Empty || respath_ == string.Empty)
                            {
                                return string.Empty;
                            }

                            // Each call that arrives before the prefab is cached issues its own
                            // load, and each callback creates its own instance under the numbered
                            // name captured from that call.
                            MonoSingleton<ResourceManager>.Singleton().LoadObject(load_path_, delegate (UnityEngine.Object obj)
                            {
                                if (obj == null)
                                {
                                    return;
                                }
                                if (m_Destroyed)
                                {
                                    return;
                                }
                                // parent, panel and enable are this call's values; a parent
                                // destroyed before the load completes compares equal to null in
                                // Unity, so neither an instance is created nor the prefab cached.
                                if (parent == null)
                                {
                                    return;
                                }
                                if (enable && panel == null)
                                {
                                    return;
                                }

                                // Caching the prefab under effectsign switches later calls for
                                // this key to the immediate path above.
                                GameObject loadeffect_ = obj as GameObject;

                                //预制件加载完成
                                PreLoadEffect[key] = loadeffect_;

                                GameObject effect_ = GameObject.Instantiate(loadeffect_) as GameObject;

                                effect_.transform.parent = parent.transform;
                                effect_.transform.localPosition = Vector3.zero;
                                effect_.transform.localRotation = Quaternion.Euler(Vector3.zero);
                                effect_.transform.localScale = Vector3.one;
                            
                                // Uses the name reserved before the load, matching what this call
                                // returned.
                                effect_.name = changekey_;

                                //查看有无effectcontrol组件
                                Nirvana.EffectControl eff_ = effect_.GetComponent<Nirvana.EffectControl>();
                                if (eff_ == null)
                                {
                                    eff_ = effect_.AddComponent<Nirvana.EffectControl>();
                                }
                                UIEffectPanel pane_ = null;
                                //粒子面板开关
                                if (enable)
                                {
                                    UIPanel panel_ = panel.GetComponent<UIPanel>();
                                    UIEffectClip clip__ = effect_.AddComponent<UIEffectClip>();
                                    clip__.panel = panel_;
                                    pane_ = effect_.AddComponent<UIEffectPanel>();
                                    pane_.m_Panel = panel_;
                                }
                                else if (panel != null)
                                {
                                    UIPanel panel_ = panel.GetComponent<UIPanel>();
                                    pane_ = effect_.AddComponent<UIEffectPanel>();
                                    pane_.m_Panel = panel_;
                                }
                                else
                                {
                                    pane_ = effect_.AddComponent<UIEffectPanel>();
                                    pane_.m_Panel = effectObjs[i].panel;
                                }

                                //添加根面板检测 用于战斗切换
                                if (root_panel != null)
                                {
                                    UIPanel panel_ = root_panel.GetComponent<UIPanel>();
                                    pane_.root_Panel = panel_;
                                }
                                //特效播放类型
                                if (effectObjs[i].playtype == PlayType.Always)
                                {
                                    eff_.IsLooping = true;
                                }
                                //记录特效的脚本引用
                                effectObjs[i].loadcomeffect = eff_;

                                //同级
                                if (effectObjs[i].paneltype == PanelType.Same)
                                {
                                    pane_.m_LayerType = UIEffectPanel.Type.Same;
                                }
                                //高级
                                if (effectObjs[i].paneltype == PanelType.Above)
                                {
                                    pane_.m_LayerType = UIEffectPanel.Type.Above;
                                }
                                //低级
                                if (effectObjs[i].paneltype == PanelType.Below)
                                {
                                    pane_.m_LayerType = UIEffectPanel.Type.Below;
                                }
                                //偏移值
                                pane_.m_RenderQueueOffset = effectObjs[i].paneloffset;

                                // Same registration as in the cached path, so the returned name
                                // can reach this instance later.
                                PreEffectData[changekey_] = eff_;

                                if (play)
                                {
                                    if (func != null)
                                    {
                                        onFinished[changekey_] = delegate ()
                                        {
                                            func.Call();
                                        };
                                    }

                                    //添加播放结束的监听事件
                                    if (onFinished.ContainsKey(changekey_))
                                    {
                                        PreEffectData[changekey_].FinishEvent += onFinished[changekey_];
                                    }
                                    PreEffectData[changekey_].Reset();
                                    PreEffectData[changekey_].Play();
                                }
                                else
                                {
                                    PreEffectData[changekey_].Stop();
                                }

                            }, effectObjs[i].freeLoad);
                            // The reserved name is returned at once; until the callback runs,
                            // PreEffectData has no entry for it, so a play or stop with that name
                            // falls through and returns empty.
                            return changekey_;
                        }
                    }
                }
            }

            //key 有可能是预加载状态下原key的改变值
            if (PreEffectData.ContainsKey(key))
            {
                // Play also subscribes any handler stored under this instance name, while stop
                // leaves subscriptions as they are.
                if (play)
                {
                    //添加播放结束的监听事件
                    PreEffectData[key].Reset();
                    PreEffectData[key].Play();

                    if (onFinished.ContainsKey(key))
                    {
                        PreEffectData[key].FinishEvent += onFinished[key];
                    }
                }
                else
                {
                    PreEffectData[key].Stop();
                }

                return key;

            }
            // Unknown keys, and instance names whose load has not finished, yield an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Maps each numbered Ready instance name to its EffectControl; both Ready creation paths
        /// fill it.
        /// </summary>
        Dictionary<string, Nirvana.EffectControl> PreEffectData = new Dictionary<string, Nirvana.EffectControl>();
        /// <summary>
        /// Loaded prefabs per Ready effectsign; once a key is present, new instances are made
        /// without loading.
        /// </summary>
        Dictionary<string, GameObject> PreLoadEffect = new Dictionary<string, GameObject>();
        //预加载的特效的名字用来标识顺序
        Dictionary<string, int> PreLoadIndex = new Dictionary<string, int>();

    }
}
