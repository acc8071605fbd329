/*
 * The game's sound, a manager object of the main level. Background music plays, looping, on the
 * manager's own AudioSource; sound effects play through Nirvana.AudioManager, plainly, at a point or on
 * a transform. Each has an on/off flag whose change its event announces: music off stops the music
 * and music on plays again the last one asked for; effects off stops the effects playing and plays no
 * new ones. Sounds are named by an AudioItem, an AssetID or a path (the bundle, whose file name is the
 * asset's), loaded through ResourceManager; the latest background music asked for wins over one still
 * loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Nirvana;

namespace CALNORIX
{
    public class AudioManager : MonoSingleton<AudioManager>
    {
        private bool bgFlag = true;
        private bool effectFlag = true;
        private AudioSource bgSource;
        private AudioItem bgItem;
        private int bgRequest;
        private readonly List<AudioPlayer> effects = new List<AudioPlayer>();

        public event Action<bool> OnBgFlagChange;
        public event Action<bool> OnEffectFlagChange;

        public bool BgFlag
        {
            get { return bgFlag; }
        }

        public bool EffectFlag
        {
            get { return effectFlag; }
        }

        protected override void Awake()
        {
            base.Awake();
            bgSource = gameObject.AddComponent<AudioSource>();
        }

        public void SetBgFlag(bool flag)
        {
            if (flag == bgFlag)
            {
                return;
            }
            bgFlag = flag;
            PlayBgSource();
            if (OnBgFlagChange != null)
            {
                OnBgFlagChange(flag);
            }
        }

        public void SetEffectFlag(bool flag)
        {
            if (flag == effectFlag)
            {
                return;
            }
            effectFlag = flag;
            if (!flag)
            {
                foreach (AudioPlayer effect in effects)
                {
                    effect.Stop();
                }
                effects.Clear();
            }
            if (OnEffectFlagChange != null)
            {
                OnEffectFlagChange(flag);
            }
        }

        //----------------------------------------------background---------------------------------------------------//

        public void StopBg()
        {
            bgRequest++;
            bgItem = null;
            bgSource.Stop();
        }

        public void PlayBg(string path)
        {
            PlayBg(ResourceManager.pathToAssetID(path));
        }

        public void PlayBg(AssetID assetId)
        {
            int request = ++bgRequest;
            Load(assetId, item =>
            {
                if (request == bgRequest)
                {
                    PlayBg(item);
                }
            });
        }

        /// <summary>Plays the item as the music; the music already playing goes on.</summary>
        public void PlayBg(AudioItem audioItem)
        {
            bgRequest++;
            if (audioItem == bgItem && bgSource.isPlaying)
            {
                return;
            }
            bgItem = audioItem;
            PlayBgSource();
        }

        private void PlayBgSource()
        {
            AudioSubItem subItem;
            bgSource.Stop();
            if (!bgFlag || bgItem == null || !bgItem.PickSubItem(out subItem))
            {
                return;
            }
            bgItem.SetupAudioSource(bgSource, subItem);
            bgSource.loop = true;
            bgSource.spatialBlend = 0f;
            bgSource.PlayDelayed(bgItem.Delay);
        }

        //----------------------------------------------effect-------------------------------------------------------//

        public AudioPlayer PlayEffect(AudioItem audioItem)
        {
            return Track(effectFlag ? Nirvana.AudioManager.Play(audioItem) : null);
        }

        public AudioPlayer PlayEffect(AudioItem audioItem, Transform relativeObject)
        {
            return Track(effectFlag ? Nirvana.AudioManager.Play(audioItem, relativeObject) : null);
        }

        public AudioPlayer PlayEffect(AudioItem audioItem, Vector3 position)
        {
            return Track(effectFlag ? Nirvana.AudioManager.Play(audioItem, position) : null);
        }

        public void PlayEffect(string path)
        {
            PlayEffect(ResourceManager.pathToAssetID(path));
        }

        public void PlayEffect(AssetID assetId)
        {
            if (effectFlag)
            {
                Load(assetId, item => PlayEffect(item));
            }
        }

        public void PlayEffect(AssetID assetId, Transform relativeObject)
        {
            if (effectFlag)
            {
                Load(assetId, item => PlayEffect(item, relativeObject));
            }
        }

        public void PlayEffect(AssetID assetId, Vector3 position)
        {
            if (effectFlag)
            {
                Load(assetId, item => PlayEffect(item, position));
            }
        }

        private AudioPlayer Track(IAudioPlayer player)
        {
            if (player == null)
            {
                return null;
            }
            effects.RemoveAll(effect => !effect.IsPlaying);
            var audioPlayer = new AudioPlayer(player);
            effects.Add(audioPlayer);
            return audioPlayer;
        }

        private void Load(AssetID assetId, Action<AudioItem> play)
        {
            MonoSingleton<ResourceManager>.Singleton().LoadObject(assetId, asset =>
            {
                AudioItem item = AudioItem.FromAsset(asset);
                if (item == null)
                {
                    Debug.LogError("AudioManager: no audio at " + assetId);
                    return;
                }
                play(item);
            });
        }
    }
}
