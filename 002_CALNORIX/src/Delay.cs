/*
 * Hides the object when it is enabled and shows it again after delayTime seconds.
 */
using UnityEngine;

public class Delay : MonoBehaviour {

    public float delayTime = 1f;
    bool takeEffect = false;
    void OnEnable()
    {
        TriggerDelay();
    }
    //消失的时候恢复是否生效的标志
    void OnDisable()
    {
        takeEffect = false;
    }
    public void TriggerDelay()
    {
        if (!takeEffect)
        {
            Invoke("DelayFunc", delayTime);
            gameObject.SetActive(false);
            // Set after SetActive(false) because OnDisable clears it; this stops the re-enable in
            // DelayFunc from hiding the object again.
            takeEffect = true;
        }
    }
    void DelayFunc()
    {
        gameObject.SetActive(true);
    }
}
