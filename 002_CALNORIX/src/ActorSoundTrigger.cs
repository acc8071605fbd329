/*
 * Plays an AudioItem at the actor's transform each time the inherited event trigger fires, and
 * keeps the players it starts. Init loads the item from assetId at once when the audio manager's
 * effect flag is on, and otherwise waits on OnEffectFlagChange. Update drops players that have
 * finished, while OnDisable and Destroy stop whatever is still playing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Nirvana;
using CALNORIX;
using AudioManager = CALNORIX.AudioManager;

/// <summary>
/// Sound trigger.
/// </summary>
[System.Serializable]
public class ActorSoundTrigger : ActorEventTrigger
{
    [SerializeField, Tooltip("The audio used to play.")]
    private AudioItem audioItem;
    [SerializeField]
    private AssetID assetId;

    static Nirvana.Logger logger = Nirvana.LogSystem.GetLogger("ActorSoundTrigger");

    /// <summary>
    /// Handler registered in Init when effects start disabled, kept so Destroy can unsubscribe it;
    /// it stays subscribed even after the item has loaded.
    /// </summary>
    Action<bool> m_EffectFlagEve;

    private List<AudioPlayer> playingSounds = new List<AudioPlayer>();

    public override void Init(Animator animator)
    {
        base.Init(animator);

        if (AudioManager.Singleton().EffectFlag)
        {
            if (null == audioItem)
            {
                loadAudioItem();
            }
        }
        else
        {
            // Loads only when the flag turns on and no item is present yet, so turning effects off
            // and on again does not reload.
            Action<bool> eve = (flag) =>
            {
                if (flag && null == audioItem)
                {
                    loadAudioItem();
                }
            };

            AudioManager.Singleton().OnEffectFlagChange += eve;
            m_EffectFlagEve = eve;
        }
    }

    public override void Destroy()
    {
        stopAllSound();

        if (null != m_EffectFlagEve && null != AudioManager.Singleton())
        {
            AudioManager.Singleton().OnEffectFlagChange -= m_EffectFlagEve;
            m_EffectFlagEve = null;
        }

        base.Destroy();
    }

    void loadAudioItem()
    {
        // An empty id means there is nothing to load, and audioItem stays null.
        if (assetId.IsEmpty)
        {
            return;
        }

        ResourceManager.Singleton().LoadObject(assetId,
            (auObj) =>
            {
                if (null == auObj)
                {
                    return;
                }

                // A loaded object of another type becomes null here, which leaves the trigger
                // silent.
                audioItem = auObj as AudioItem;
            }, true);
    }

    protected override void OnEventTriggered()
    {
        // Events that fire before the item has loaded play nothing.
        if (null != audioItem)
        {
            var audioPlayer = AudioManager.Singleton().PlayEffect(audioItem,cacheTransform);
            if (audioPlayer != null)
            {
                playingSounds.Add(audioPlayer);
            }
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        stopAllSound();
    }

    void stopAllSound()
    {
        foreach (var playingsound in playingSounds)
        {
            playingsound.Stop();
        }

        playingSounds.Clear();
    }

    public override void Update()
    {
        base.Update();

        // Decrementing after RemoveAt re-checks the element that shifted into slot i: with [A
        // finished, B], A is removed, i goes to -1 then 0, and B is checked next.
        for (int i = 0; i != playingSounds.Count; ++i)
        {
            if (!playingSounds[i].IsPlaying)
            {
                playingSounds.RemoveAt(i);
                i--;
            }
        }
    }
}
