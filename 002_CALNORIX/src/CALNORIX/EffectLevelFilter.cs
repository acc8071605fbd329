/*
 * Shows or hides groups of detail objects by a global quality level: middle objects are active at
 * Middle or High, high objects only at High, and Low hides both groups. Each filter applies the
 * level when enabled, and a change to Level reaches active filters only through RefreshAll.
 */
using UnityEngine;

namespace CALNORIX
{
    public class EffectLevelFilter : MonoBehaviour
    {
        public enum LevelType
        {
            Low,
            Middle,
            High,
        }

        /// <summary>
        /// Shared by every filter; EffectManager writes it.
        /// </summary>
        public static LevelType Level = LevelType.High;

        [SerializeField]
        private GameObject[] middles;

        [SerializeField]
        private GameObject[] highs;

        private void OnEnable()
        {
            Refresh();
        }

        private void Refresh()
        {
            LevelType lv = Level;
            // Relies on the enum order Low < Middle < High.
            bool midVisible = lv >= LevelType.Middle;
            bool hihVisible = lv >= LevelType.High;

            for (int i = 0; i != middles.Length; ++i)
            {
                if (middles[i] != null)
                {
                    middles[i].SetActive(midVisible);
                }
            }

            for (int i = 0; i != highs.Length; ++i)
            {
                if (highs[i] != null)
                {
                    highs[i].SetActive(hihVisible);
                }
            }
        }

        public static void RefreshAll()
        {
            // Refreshes the filters that FindObjectsOfType returns; disabled ones apply the level
            // in OnEnable.
            EffectLevelFilter[] elfs = FindObjectsOfType<EffectLevelFilter>();
            for (int i = 0; i != elfs.Length; ++i)
            {
                elfs[i].Refresh();
            }
        }
    }
}
