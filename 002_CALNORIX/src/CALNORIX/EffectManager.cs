/*
 * Hands out pooled effect objects by numeric id and decides whether an effect may play under the
 * current widget threshold. Each id maps to a widget value, first from a per-id dictionary and
 * then from id ranges. GetEffect refuses ids whose widget is below the threshold unless forced,
 * and otherwise builds a resource path from a format string and loads it through GameObjectPool.
 * The manager also mirrors its filter level into EffectLevelFilter and raises an event when the
 * threshold changes.
 */
using System;
using UnityEngine;
using WelveZo;

namespace CALNORIX
{
    public class EffectManager : MonoSingleton<EffectManager>
    {
        public enum Level
        {
            Low = 0,
            Middle = 1,
            High = 2,
        }

        [Serializable]
        public class WidgetDic : Nirvana.SerializableDictionary<int, int>
        {
        }

        /// <summary>
        /// An inclusive range of effect ids that share one widget value.
        /// </summary>
        [Serializable]
        public class IntervalData
        {
            [SerializeField]
            internal int start;

            [SerializeField]
            internal int end;

            [SerializeField]
            internal int widget;
        }

        /// <summary>
        /// The threshold that CanPlay compares against; changes made through Widget notify
        /// subscribers.
        /// </summary>
        [SerializeField]
        private int m_CurrentWidget;

        [SerializeField]
        private IntervalData[] m_IntervalWidget;

        [SerializeField]
        [Tooltip("The filter level for script EffectLevelFilter to filter effect details.")]
        private Level m_FilterLevel = Level.High;

        [SerializeField]
        private string m_ResPath = string.Empty;

        [SerializeField]
        private WidgetDic m_IndependentWidget = new WidgetDic();

        private event Action m_WidgetChangedDelegate;

        protected override void Awake()
        {
            base.Awake();
            // The cast relies on both enums listing Low, Middle and High in the same order, as 0,
            // 1 and 2.
            CALNORIX.EffectLevelFilter.Level = (EffectLevelFilter.LevelType)m_FilterLevel;
        }

        protected override void OnDestroy()
        {
            m_IndependentWidget = null;
            m_IntervalWidget = null;
            base.OnDestroy();
        }

        public void GetEffect(int id, Action<GameObject> del, bool forceGet = false, bool freeLoad = false)
        {
            // Refused requests still call del, with null, so the caller gets a callback either
            // way.
            if (!forceGet && !CanPlay(id))
            {
                del(null);
                return;
            }

            Nirvana.AssetID asset = ResourceManager.pathToAssetID(getResPath(id));
            GameObjectPool.Singleton().Get(asset, (obj) =>
            {
                del(obj);
            }, freeLoad);
        }

        public void RecycleEffect(GameObject obj)
        {
            // Hands the object back to the shared pool for reuse.
            GameObjectPool.Singleton().Release(obj);
        }

        public bool CanPlay(int effId)
        {
            // A widget of 0 means no limit; otherwise the effect plays only when its widget is at
            // least the threshold, e.g. with Widget 2 an effect of widget 1 is refused and one of
            // widget 3 is allowed.
            int eWidget = getEffWidget(effId);
            if (eWidget != 0)
            {
                if (eWidget < m_CurrentWidget)
                {
                    return false;
                }
            }
            return true;
        }

        private string getResPath(int effId)
        {
            // m_ResPath is a format string filled in with the id.
            return Tools.formatString(m_ResPath, effId);
        }

        public Nirvana.AssetID AssetId(int effId)
        {
            // The id's text serves as the asset name alongside its path.
            return new Nirvana.AssetID(getResPath(effId), effId.ToString());
        }

        private int getEffWidget(int effId)
        {
            int effWidget = 0;
            // A per-id entry overrides any range that covers the id.
            if (m_IndependentWidget.TryGetValue(effId, out effWidget))
            {
                return effWidget;
            }

            // When ranges overlap the first match wins; ids in no range get 0.
            for (int i = 0; i != m_IntervalWidget.Length; ++i)
            {
                if (m_IntervalWidget[i].end >= effId && m_IntervalWidget[i].start <= effId)
                {
                    return m_IntervalWidget[i].widget;
                }
            }

            return 0;
        }

        public Level FilterLevel
        {
            get { return m_FilterLevel; }
            set
            {
                // Setting the level doesn't refresh existing filters; RefreshAllLevelFilters does.
                m_FilterLevel = value;
                CALNORIX.EffectLevelFilter.Level = (EffectLevelFilter.LevelType)m_FilterLevel;
            }
        }

        public void RefreshAllLevelFilters()
        {
            CALNORIX.EffectLevelFilter.RefreshAll();
        }

        public int Widget
        {
            get
            {
                return m_CurrentWidget;
            }

            set
            {
                // Subscribers are notified only on a real change.
                if (m_CurrentWidget != value)
                {
                    m_CurrentWidget = value;
                    if (m_WidgetChangedDelegate != null)
                    {
                        m_WidgetChangedDelegate();
                    }
                }
            }
        }

        public int GetMaxWidget()
        {
            // The highest widget across both tables, or 0 when both are empty.
            int max = 0;
            foreach (int w in m_IndependentWidget.Values)
            {
                if (max < w)
                {
                    max = w;
                }
            }

            foreach (IntervalData i in m_IntervalWidget)
            {
                if (max < i.widget)
                {
                    max = i.widget;
                }
            }

            return max;
        }

        /// <summary>
        /// Public add and remove over the private delegate, so outside code can subscribe but can't
        /// raise the event.
        /// </summary>
        public event Action OnWidgetChange
        {
            add { m_WidgetChangedDelegate += value; }
            remove { m_WidgetChangedDelegate -= value; }
        }
    }
}
