/*
 * Switches a label's outline color between a gray and the color it had when first captured.
 */
using UnityEngine;

public class SetLabelColorHelper : MonoBehaviour
{

    UILabel label;
    bool gotColor = false;
    Color normalEffectColor = Color.white;

    /// <summary>
    /// Must run before either change method, because they use the label it caches; later calls keep
    /// the first captured color.
    /// </summary>
    public void GetSelfEffectColor()
    {
        if (gotColor)
        {
            return;
        }

        label = transform.GetComponent<UILabel>();
        normalEffectColor = label.effectColor;
        gotColor = true;
    }

    public void ChangeEffectColorToGary()
    {
        label.effectColor = new Color(166 / 255.0f, 166 / 255.0f, 166 / 255.0f);
    }

    public void ChangeEffectColorToNormal()
    {
        label.effectColor = normalEffectColor;
    }

}
