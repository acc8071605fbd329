/*
 * Attaches pooled effect objects, loaded by id through EffectManager, to transforms under this
 * object and keeps them matched to a list of entries. Each entry holds a key, an effect id, a
 * parent, a visibility flag and the loaded object, and a dirty flag marks entries that refreshData
 * still has to load. Loading is asynchronous, so the load callback checks that its entry is still
 * current before attaching anything. CombineData copies or moves entries from another attacher
 * under one key, CleanData removes entries and returns their objects to the pool, and the
 * visibility setters toggle loaded objects and store the flag for objects still loading.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using WelveZo;

namespace CALNORIX
{
    public class EffectAttacher : MonoBehaviour
    {
        [Serializable]
        public class Data
        {
            /// <summary>
            /// Groups entries so that CleanData, CombineData and SetVisible act on them together.
            /// </summary>
            [SerializeField]
            internal string key;

            /// <summary>
            /// Zero or below means the entry loads no effect.
            /// </summary>
            [SerializeField]
            internal int effectId;

            /// <summary>
            /// Where the effect is placed; if null, it becomes this transform when the effect
            /// arrives.
            /// </summary>
            [SerializeField]
            internal Transform parent;

            /// <summary>
            /// The loaded pooled instance; it isn't serialized, so it exists only at runtime.
            /// </summary>
            internal GameObject obj;

            /// <summary>
            /// Applied when the object arrives, so a visibility change made during loading still
            /// takes effect.
            /// </summary>
            [SerializeField]
            internal bool visible = true;

            /// <summary>
            /// True until refreshData starts a load, and set again when the entry is removed so
            /// that a pending load is thrown away.
            /// </summary>
            internal bool dirty = true;
        }

        [SerializeField]
        private Data[] m_Data;

        /// <summary>
        /// Passed to the pool as its freeLoad argument.
        /// </summary>
        [SerializeField]
        private bool m_FreeLoad = true;

        /// <summary>
        /// Passed to GetEffect as forceGet, which skips the widget check; only SetForceShow sets
        /// it.
        /// </summary>
        private bool m_ForceShow;

        /// <summary>
        /// Checked by load callbacks, which may run after this component is destroyed.
        /// </summary>
        private bool m_Destroyed;

        private void OnDestroy()
        {
            m_Destroyed = true;
        }

        public GameObject[] getEditorObject()
        {
            GameObject[] result = new GameObject[m_Data.Length];
            return result;
        }

        private void Start()
        {
            refreshData();
        }

        private void refreshData()
        {
            if (m_Data != null)
            { 
                for (int i = 0; i != m_Data.Length; ++i)
                {
                    Data data = m_Data[i];
                    // Entries that are already loaded or loading are skipped, so repeated calls
                    // handle only new entries.
                    if (!data.dirty)
                    {
                        continue;
                    }
                    data.dirty = false;

                    if (data.obj != null)
                    {
                        // Returns any earlier instance to the pool before a new one is requested.
                        EffectManager.Singleton().RecycleEffect(data.obj);
                        data.obj = null;
                    }

                    if (data.effectId > 0)
                    {
                        // Captures the id the request was made for, so a callback for an older id
                        // can be recognized.
                        int effIdHolder = data.effectId;
                        EffectManager.Singleton().GetEffect(data.effectId, (eff) =>
                        {
                            // Drops the result back into the pool if the component was destroyed,
                            // the entry's id changed, or the entry was marked dirty again while
                            // loading.
                            if (m_Destroyed || data == null || transform == null || data.effectId != effIdHolder || data.dirty)
                            {
                                EffectManager.Singleton().RecycleEffect(eff);
                                return; 
                            }

                            // Another load for this entry may already have filled obj; that object
                            // is recycled and replaced.
                            if (data.obj != null)
                            {
                                EffectManager.Singleton().RecycleEffect(data.obj);
                                data.obj = null;
                            }

                            // GetEffect passes null when the widget check refuses the effect,
                            // which leaves the entry without an object.
                            if (eff != null)
                            {
                                data.obj = eff;
                                if (data.parent == null)
                                {
                                    data.parent = transform;
                                }
                                Transform effTrans = data.obj.transform;
                                // Resets the local pose so the effect sits on the parent's origin,
                                // with its orientation and unit scale.
                                effTrans.parent = data.parent;
                                effTrans.localPosition = Vector3.zero;
                                effTrans.localRotation = Quaternion.identity;
                                effTrans.localScale = Vector3.one;
                                // The layer is copied down the whole hierarchy so cameras and
                                // culling masks treat the effect like its parent.
                                if (data.obj.layer != data.parent.gameObject.layer)
                                {
                                    Tools.setLayerRecursively(data.obj, data.parent.gameObject.layer);
                                }
                                data.obj.SetActive(data.visible);
                            }
                        }, m_ForceShow, m_FreeLoad);
                    }
                }
            }
        }

        public void CombineData(string key, EffectAttacher dataSource, bool filterSource, bool transfer)
        {
            // Removes this object's entries for the key first, so combining twice under one key
            // replaces entries instead of duplicating them.
            CleanData(key);
            List<Data> combinelist = new List<Data>(m_Data);
            bool dirty = false;
            foreach (Data d in dataSource.m_Data)
            {
                // With filterSource only source entries already under this key are taken;
                // otherwise every entry is taken and relabelled with key.
                if (filterSource && !string.Equals(d.key, key))
                {
                    continue;
                }

                Transform newParentTrans = null;
                // A parent inside the source is mapped by its relative path onto this object, e.g.
                // the source's "Body/Hand" becomes this object's "Body/Hand"; an entry whose path
                // has no match here is dropped.
                if (d.parent != null && d.parent != dataSource.transform)
                {
                    string path = Tools.FindChildPath(d.parent, dataSource.transform);
                    if (!string.IsNullOrEmpty(path))
                    {
                        newParentTrans = transform.Find(path);
                        if (newParentTrans == null)
                        {
                            continue;
                        }
                    }
                }

                dirty = true;
                Data newD = new Data();
                combinelist.Add(newD);

                newD.key = key;
                newD.effectId = d.effectId;
                newD.visible = d.visible;
                // Without a mapped path the entry attaches to this object itself.
                newD.parent = newParentTrans != null ? newParentTrans : transform;

                // A source object that has finished loading can be moved instead of reloaded when
                // transfer is set; otherwise the new entry is marked dirty and loads its own copy.
                if (d.obj != null && !d.dirty)
                {
                    if (newD.obj != null)
                    {
                        EffectManager.Singleton().RecycleEffect(newD.obj);
                        newD.obj = null;
                    }

                    if (transfer)
                    {
                        // The source entry gives up its reference, so its cleanup can't recycle
                        // the object now used here.
                        newD.obj = d.obj;
                        d.obj = null;
                        newD.dirty = false;
                        Transform effTrans = newD.obj.transform;
                        effTrans.parent = newD.parent;
                        effTrans.localPosition = Vector3.zero;
                        effTrans.localRotation = Quaternion.identity;
                        effTrans.localScale = Vector3.one;
                        if (newD.obj.layer != newD.parent.gameObject.layer)
                        {
                            Tools.setLayerRecursively(newD.obj, newD.parent.gameObject.layer);
                        }
                    }
                    else
                    {
                        newD.dirty = true;
                    } 
                }
                else
                {
                    newD.dirty = true;
                }

                // When moving, source objects that were not handed over are returned to the pool.
                if (transfer && d.obj != null)
                {
                    EffectManager.Singleton().RecycleEffect(d.obj);
                    d.obj = null;
                }
            }

            // Moving also removes the taken entries from the source: only the key's entries when
            // filtered, otherwise all of them.
            if (transfer)
            {
                if (filterSource)
                {
                    dataSource.CleanData(key);
                }
                else
                {
                    dataSource.CleanData();
                }
            }

            // The array is rebuilt and refreshed only when an entry was added, and refreshData
            // then loads the dirty ones.
            if (dirty)
            {
                m_Data = combinelist.ToArray();
                refreshData();
            }
        }

        public void CleanData(string key = null)
        {
            if (m_Data.Length > 0)
            {
                List<Data> newlist = new List<Data>(m_Data);
                // A null or empty key removes every entry.
                bool deleteAll = string.IsNullOrEmpty(key);
                bool dirty = false;
                foreach (Data d in m_Data)
                {
                    if (deleteAll || string.Equals(d.key, key))
                    {
                        if (d.obj != null)
                        {
                            EffectManager.Singleton().RecycleEffect(d.obj);
                        }
                        // Marking the entry dirty makes any load still in flight for it recycle
                        // its result.
                        d.dirty = true;
                        // Removal works on a copy, so iterating m_Data stays valid.
                        newlist.Remove(d);
                        dirty = true;
                    }
                }
                if (dirty)
                {
                    m_Data = newlist.ToArray();
                }

            }
        }

        public void SetVisible(string key, bool visible)
        {
            for (int i = 0; i != m_Data.Length; ++i)
            {
                Data data = m_Data[i];
                // Matches exact keys only; a null key matches entries whose key is null.
                if (string.Equals(data.key, key))
                {
                    data.visible = visible;
                    if (data.obj != null)
                    {
                        data.obj.SetActive(visible);
                    }
                }
            }
        }

        public void SetAllVisible(bool visible)
        {
            for (int i = 0; i != m_Data.Length; ++i)
            {
                Data data = m_Data[i];
                data.visible = visible;
                if (data.obj != null)
                {
                    data.obj.SetActive(visible);
                }
            }
        }

        /// <summary>
        /// Affects only loads started afterwards.
        /// </summary>
        private void SetForceShow(bool forceShow)
        {
            m_ForceShow = forceShow;
        }
    }
}
