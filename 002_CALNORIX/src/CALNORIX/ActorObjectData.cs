/*
 * A set of animation-event triggers (effects, sounds, camera shakes) kept apart from the actor, for
 * example those of a weapon or a skin. ActorObject.CombineData adds them to an actor under a key and
 * ClearData takes them off again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CALNORIX
{
    public class ActorObjectData : MonoBehaviour
    {
        [SerializeField]
        private ActorEffectTrigger[] effects;
        [SerializeField]
        private ActorSoundTrigger[] sounds;
        [SerializeField]
        private ActorCameraShakeTrigger[] cameraShakes;

        internal IEnumerable<ActorEventTrigger> Triggers
        {
            get
            {
                foreach (var t in effects)
                {
                    yield return t;
                }
                foreach (var t in sounds)
                {
                    yield return t;
                }
                foreach (var t in cameraShakes)
                {
                    yield return t;
                }
            }
        }
    }
}
