/*
 * Shakes the scene camera with the configured duration and intensity when the animation event
 * fires, but only for a trigger flagged as main role. Reset clears that flag, so a reused trigger
 * needs SetMainRole again.
 */
using UnityEngine;
using CALNORIX;

/// <summary>
/// The actor camera shake trigger.
/// </summary>
[System.Serializable]
public class ActorCameraShakeTrigger : ActorEventTrigger {


	[SerializeField]
    [Tooltip("The camera shake duration.")]
    private float duration = 0.25f;

    [SerializeField]
    [Tooltip("The camera shake intensity.")]
    private float intensity = 0.05f;

    bool isMainRole = false;

    public void SetMainRole(bool isMainRole)
    {
        this.isMainRole = isMainRole;
    }

    #region ActorEventTrigger overrides
    protected override void OnEventTriggered()
    {
        if(isMainRole)
            MonoSingleton<SceneCameraDelegate>.Singleton().Shake(duration, intensity);
    }

    public override void Reset()
    {
        base.Reset();
        isMainRole = false;
    }    
    #endregion

}
