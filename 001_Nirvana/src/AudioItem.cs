/*
 * An audio asset: sub-items (a clip with its volume and its weight for a random pick) and how they
 * play: the volume, a delay before the start, looping, and how the sound carries when it is placed
 * in the scene. Each play takes the next sub-item in turn, or one at random by weight (all weights 0:
 * any one alike); Reset starts the turn again from the first.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Nirvana
{
    [System.Serializable]
    public struct AudioSubItem
    {
        public AudioClip clip;
        public float volume;
        public float weight;
    }

    public class AudioItem : ScriptableObject
    {
        public enum PickMode
        {
            Sequence,
            Random,
        }

        [SerializeField]
        private AudioSubItem[] subItems = new AudioSubItem[0];

        [SerializeField]
        private PickMode pickMode = PickMode.Sequence;

        [SerializeField]
        private float volume = 1f;

        [SerializeField]
        private float delay;

        [SerializeField]
        private bool loop;

        [SerializeField]
        private float spatialBlend = 1f;

        [SerializeField]
        private float minDistance = 1f;

        [SerializeField]
        private float maxDistance = 500f;

        private int next;

        /// <summary>Seconds between the play call and the start of the clip.</summary>
        public float Delay
        {
            get { return delay; }
        }

        public AudioSubItem GetSubItem(int index)
        {
            return subItems[index];
        }

        public void Reset()
        {
            next = 0;
        }

        public void SetupAudioSource(AudioSource source, AudioSubItem subItem)
        {
            source.clip = subItem.clip;
            source.volume = volume * subItem.volume;
            source.loop = loop;
            source.spatialBlend = spatialBlend;
            source.minDistance = minDistance;
            source.maxDistance = maxDistance;
        }

        /// <summary>The sub-item for the next play; false when there is none with a clip.</summary>
        internal bool PickSubItem(out AudioSubItem subItem)
        {
            subItem = default(AudioSubItem);
            if (subItems.Length == 0)
            {
                return false;
            }
            if (pickMode == PickMode.Random)
            {
                subItem = subItems[RandomIndex()];
            }
            else
            {
                subItem = subItems[next % subItems.Length];
                next = (next + 1) % subItems.Length;
            }
            return subItem.clip != null;
        }

        private int RandomIndex()
        {
            float total = 0f;
            int last = -1;
            for (int i = 0; i < subItems.Length; i++)
            {
                if (subItems[i].weight > 0f)
                {
                    total += subItems[i].weight;
                    last = i;
                }
            }
            if (last < 0)
            {
                return UnityEngine.Random.Range(0, subItems.Length);
            }
            float r = UnityEngine.Random.Range(0f, total);
            for (int i = 0; i < last; i++)
            {
                if (subItems[i].weight > 0f && (r -= subItems[i].weight) < 0f)
                {
                    return i;
                }
            }
            return last;
        }

        /// <summary>An asset as an item: an AudioItem itself, or an AudioClip as the one item of that clip.</summary>
        internal static AudioItem FromAsset(Object asset)
        {
            var clip = asset as AudioClip;
            if (clip == null)
            {
                return asset as AudioItem;
            }
            return clipItems.GetValue(clip, c =>
            {
                var item = CreateInstance<AudioItem>();
                item.name = c.name;
                item.subItems = new[] { new AudioSubItem { clip = c, volume = 1f, weight = 1f } };
                return item;
            });
        }

        private static readonly ConditionalWeakTable<AudioClip, AudioItem> clipItems = new ConditionalWeakTable<AudioClip, AudioItem>();
    }
}
