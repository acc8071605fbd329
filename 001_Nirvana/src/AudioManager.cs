/*
 * Plays audio items on pooled AudioSources: plainly (a 2D sound), at a point, or on a transform that
 * the sound follows. A sound's source goes back to the pool once the sound has finished or been
 * stopped, or when its transform is gone. Items named by AssetID are loaded first (an AudioClip asset
 * plays as an item of that clip). The manager makes itself on first use and outlives scene loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Nirvana
{
    public sealed class AudioManager : UnitySingleton<AudioManager>
    {
        /// <summary>
        /// Each play gets its own handle. Once released, its source is null, so IsPlaying turns
        /// false and Stop does nothing. An old handle therefore cannot stop a pooled source that
        /// has moved on to another sound.
        /// </summary>
        private sealed class SourcePlayer : IAudioPlayer
        {
            internal AudioManager owner;
            internal AudioSource source;
            internal Transform target;
            internal bool follow;

            public bool IsPlaying
            {
                // A followed sound whose transform has been destroyed already counts as finished,
                // before LateUpdate gets to release it.
                get { return source != null && source.isPlaying && (!follow || target != null); }
            }

            public void Stop()
            {
                if (source != null && owner != null)
                {
                    owner.Release(this);
                }
            }
        }

        private static Logger logger = LogSystem.GetLogger("AudioManager");

        /// <summary>
        /// Sounds now playing; LateUpdate scans this list each frame.
        /// </summary>
        private readonly List<SourcePlayer> playing = new List<SourcePlayer>();
        /// <summary>
        /// Idle sources, reused last-in first-out; the pool only grows, as sources are never
        /// destroyed.
        /// </summary>
        private readonly Stack<AudioSource> freeSources = new Stack<AudioSource>();

        public static IAudioPlayer Play(AudioItem item)
        {
            // Passing placed as false makes Begin force the sound to 2D, so the zero position has
            // no effect.
            return Instance.Begin(item, null, Vector3.zero, false);
        }

        /// <summary>Plays on the transform, following it; nothing plays when the transform is not there.</summary>
        public static IAudioPlayer Play(AudioItem item, Transform target)
        {
            return target == null ? null : Instance.Begin(item, target, target.position, true);
        }

        public static IAudioPlayer Play(AudioItem item, Vector3 position)
        {
            // Placed but with no target, so follow is false and the source stays where it started.
            return Instance.Begin(item, null, position, true);
        }

        /// <summary>
        /// The handle is dropped, but LateUpdate still returns the source to the pool when the
        /// sound ends.
        /// </summary>
        public static void PlayAndForget(AudioItem item)
        {
            Play(item);
        }

        public static void PlayAndForget(AudioItem item, Transform target)
        {
            Play(item, target);
        }

        public static void PlayAndForget(AudioItem item, Vector3 position)
        {
            Play(item, position);
        }

        public static void PlayAndForget(AssetID assetID)
        {
            Load(assetID, item => Play(item));
        }

        public static void PlayAndForget(AssetID assetID, Transform target)
        {
            Load(assetID, item => Play(item, target));
        }

        public static void PlayAndForget(AssetID assetID, Vector3 position)
        {
            Load(assetID, item => Play(item, position));
        }

        /// <summary>
        /// The asset loads as a plain Object, so either an AudioClip or an AudioItem works. The
        /// callback runs when loading completes, and a failed load only logs.
        /// </summary>
        private static void Load(AssetID assetID, Action<AudioItem> play)
        {
            AssetManager.LoadObject(assetID, typeof(Object), (asset, error) =>
            {
                AudioItem item = AudioItem.FromAsset(asset);
                if (item == null)
                {
                    logger.LogError("No audio at " + assetID + (error != null ? ": " + error : ""));
                    return;
                }
                play(item);
            });
        }

        private IAudioPlayer Begin(AudioItem item, Transform target, Vector3 position, bool placed)
        {
            AudioSubItem subItem;
            // Returns null without taking a source when the item is missing, empty, or its picked
            // sub-item has no clip.
            if (item == null || !item.PickSubItem(out subItem))
            {
                return null;
            }
            AudioSource source = freeSources.Count > 0 ? freeSources.Pop() : NewSource();
            source.transform.position = position;
            item.SetupAudioSource(source, subItem);
            if (!placed)
            {
                // This runs after SetupAudioSource because that call applies the item's own
                // spatialBlend, which this line overrides.
                source.spatialBlend = 0f;
            }
            source.PlayDelayed(item.Delay);
            var player = new SourcePlayer { owner = this, source = source, target = target, follow = target != null };
            playing.Add(player);
            return player;
        }

        private AudioSource NewSource()
        {
            // Sources are children of the manager, so they go wherever it goes.
            var go = new GameObject("AudioSource");
            go.transform.SetParent(transform, false);
            return go.AddComponent<AudioSource>();
        }

        /// <summary>
        /// The clip is cleared so an idle source holds no clip. Nulling the handle's fields makes
        /// later Stop calls do nothing.
        /// </summary>
        private void Release(SourcePlayer player)
        {
            player.source.Stop();
            player.source.clip = null;
            playing.Remove(player);
            freeSources.Push(player.source);
            player.source = null;
            player.target = null;
        }

        private void LateUpdate()
        {
            // The loop runs backwards because Release removes entries from playing while it walks
            // the list.
            for (int i = playing.Count - 1; i >= 0; i--)
            {
                SourcePlayer player = playing[i];
                if (!player.source.isPlaying || (player.follow && player.target == null))
                {
                    Release(player);
                }
                else if (player.follow)
                {
                    // The source copies the target's position every LateUpdate, after the frame's
                    // movement has run.
                    player.source.transform.position = player.target.position;
                }
            }
        }
    }
}
