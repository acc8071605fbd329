/*
 * Sets an NGUI label's text on Awake and whenever key or useLocalization is assigned, using either
 * the localized string for the key or the raw key. The UILabel on the same object is found lazily
 * and cached.
 */
using UnityEngine;

public class LabelSetting : MonoBehaviour
{
	[HideInInspector]
	public UILabel m_Label ;
	public bool m_AutoDestroy ;
	
	public enum FontType
	{
		None,
		Normal,	
		Beauty,
	};
	
	[SerializeField]
	public Color m_TextColor = Color.white ;
	
	[HideInInspector]
	public Color m_OutLineColor = Color.white ;
	
	[SerializeField]
	public string m_Key = string.Empty ;
	
	[SerializeField]
	public bool m_UseLocalization = true ;

	void Awake()
	{
		if(label != null && !string.IsNullOrEmpty(m_Key) && m_UseLocalization)
		{
            label.text = Localization.Get(m_Key);
		}

		// Destroy is deferred to the end of the frame, so the color sync below still runs.
		if(m_AutoDestroy)
		{
			Object.Destroy(this);
		}
		
		// The label's own color overwrites the serialized m_TextColor.
		if(label != null && m_TextColor != label.color)
		{
			m_TextColor = label.color ;
		}
	}

	UILabel label
    {
        get
        {
            if (m_Label == null)
            {
                m_Label = GetComponent<UILabel>();
            }

            return m_Label;
        }
    }

	public string key
    {
        get
        {
            return m_Key;
        }
        set
        {
            // Without a UILabel the new key is dropped and m_Key keeps its old value.
            if (label != null)
            {
                m_Key = value;

                if (m_UseLocalization)
                {
                    label.text = Localization.Get(m_Key);
                }
                else
                {
                    label.text = m_Key;
                }
            }
        }
	}

	
	public bool useLocalization
	{
		get
		{
			return m_UseLocalization ;
		}
		
		set
		{
			m_UseLocalization = value ;
            // Re-assigning the same key re-runs the setter, so the text is refreshed under the new
            // mode.
            key = m_Key;
		}
	}
	
	public static void SetColor(UILabel label,Color textColor,Color outLineColor)
	{
        if (label == null)
        {
            return;
        }
        label.color = textColor;

        // Color.clear means keep the existing effect color; any other value replaces it.
        if (outLineColor != Color.clear)
        {
            label.effectColor = outLineColor;
        }
	}

}
