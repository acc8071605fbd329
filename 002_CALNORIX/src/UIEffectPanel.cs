/*
 * Places every material under this object in a render queue taken from an NGUI panel, and scales
 * each tinted material's alpha by that panel's alpha. Start records the original _TintColor alpha
 * of each material, registers with the panel through addUISort, and runs UpdateSortUI once.
 * UpdateSortUI can be called again later and only rewrites materials when the computed queue or
 * the panel alpha has changed. OnDestroy undoes the registration.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIEffectPanel : MonoBehaviour
{
    public enum Type
    {
        Same = 0,
        Above = 1,
        Below = 2
    }
    public UIPanel m_Panel;
    public Type m_LayerType = Type.Above;
    public UIPanel root_Panel;
    public int m_RenderQueueOffset = 0;
    public bool AddQueue = true;

    GameObject m_Object;
    /// <summary>
    /// The last queue written to the materials. It starts at 0, so the first UpdateSortUI with a
    /// nonzero result always applies its queue.
    /// </summary>
    int m_renderQueue;

    /// <summary>
    /// Holds the original _TintColor alpha for each material instance. Panel alpha is multiplied
    /// into this base, so repeated fades never compound.
    /// </summary>
    Dictionary<Material, float> m_AlphaBac = new Dictionary<Material, float>();


    /// <summary>
    /// The panel alpha last applied. Starting at 1 means the materials are left untouched until the
    /// panel is first seen below full opacity.
    /// </summary>
    float panel_alpha = 1;

    void Start()
    {
        m_Object = this.gameObject;
        Renderer[] render_list = m_Object.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i != render_list.Length; ++i)
        {
            Material[] material_list = render_list[i].materials;
            for (int j = 0; j != material_list.Length; j++)
            {
                // The ContainsKey check matters because particle renderers are also found by the
                // Renderer scan, and Dictionary.Add throws on a duplicate key.
                if (material_list[j] != null && material_list[j].HasProperty("_TintColor") && !m_AlphaBac.ContainsKey(material_list[j]))
                {
                    Color c = material_list[j].GetColor("_TintColor");
                    m_AlphaBac.Add(material_list[j], c.a);
                }
            }
        }

        ParticleSystem[] particle_system_list = m_Object.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i != particle_system_list.Length; ++i)
        {
            Material[] material_list = particle_system_list[i].GetComponent<Renderer>().materials;
            for (int j = 0; j != material_list.Length; j++)
            {
                if (material_list[j] != null && material_list[j].HasProperty("_TintColor") && !m_AlphaBac.ContainsKey(material_list[j]))
                {
                    Color c = material_list[j].GetColor("_TintColor");
                    m_AlphaBac.Add(material_list[j], c.a);
                }
            }
        }


        if (m_Panel != null)
        {
            m_Panel.addUISort(this);
        }

        UpdateSortUI();
    }

    public void UpdateSortUI()
    {
       
        if(m_Panel!=null)
        { 
            int sort = 0;
            switch (m_LayerType)
            {
                case Type.Above:
                    // Example: a startingRenderQueue of 3000, an offset of 0 and 4 draw calls give
                    // 3005 here. Same would give 3000 and Below 2999.
                    sort = 1 + m_Panel.startingRenderQueue + m_RenderQueueOffset + m_Panel.drawCalls.Count;
                    break;
                case Type.Same:
                    sort = m_Panel.startingRenderQueue + m_RenderQueueOffset;
                    break;
                case Type.Below:
                    sort = m_Panel.startingRenderQueue - 1 + m_RenderQueueOffset;
                    break;
            }
            // With AddQueue off the result drops by 2, so the Above example becomes 3003.
            if (!AddQueue) sort -= 2;

            if (sort != m_renderQueue)
            {
                Renderer[] render_list = m_Object.GetComponentsInChildren<Renderer>(true);
                for (int i = 0; i != render_list.Length; ++i)
                {
                    Material[] material_list = render_list[i].materials;
                    for (int j = 0; j != material_list.Length; j++)
                    {
                        if (material_list[j] != null) material_list[j].renderQueue = sort;
                        m_renderQueue = sort;
                    }
                }

                ParticleSystem[] particle_system_list = m_Object.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i != particle_system_list.Length; ++i)
                {
                    Material[] material_list = particle_system_list[i].GetComponent<Renderer>().materials;
                    for (int j = 0; j != material_list.Length; j++)
                    {
                        if (material_list[j] != null) material_list[j].renderQueue = sort;
                        m_renderQueue = sort;
                    }
                }
            }

            // Following root_Panel writes its alpha onto m_Panel itself, so the alpha check below
            // picks up the change in the same call.
            if (root_Panel != null && root_Panel.alpha != m_Panel.alpha)
            {
                m_Panel.alpha = root_Panel.alpha;
            }
            if (panel_alpha != m_Panel.alpha)
            {
                panel_alpha = m_Panel.alpha;
                // set alpha;
                Renderer[] render_list = m_Object.GetComponentsInChildren<Renderer>(true);
                for (int i = 0; i != render_list.Length; ++i)
                {
                    Material[] material_list = render_list[i].materials;
                    for (int j = 0; j != material_list.Length; j++)
                    {
                        float alphav = 0;
                        if (material_list[j] != null && m_AlphaBac.TryGetValue(material_list[j], out alphav))
                        {
                            Color c = material_list[j].GetColor("_TintColor");
                            // Scales from the stored original alpha, not the current one. An
                            // original 0.8 at panel alpha 0.5 becomes 0.4, and it returns to 0.8
                            // when the panel is back at 1. Materials not captured in Start are
                            // skipped.
                            material_list[j].SetColor("_TintColor", new Color(c.r, c.g, c.b, alphav * panel_alpha));
                        }
                    }
                }

                ParticleSystem[] particle_system_list = m_Object.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i != particle_system_list.Length; ++i)
                {
                    Material[] material_list = particle_system_list[i].GetComponent<Renderer>().materials;
                    for (int j = 0; j != material_list.Length; j++)
                    {
                        float alphav = 0;
                        if (material_list[j] != null && m_AlphaBac.TryGetValue(material_list[j], out alphav))
                        {
                            Color c = material_list[j].GetColor("_TintColor");
                            material_list[j].SetColor("_TintColor", new Color(c.r, c.g, c.b, alphav * panel_alpha));
                        }
                    }
                }
            }
        }
    }


    void OnDestroy()
    {
        if (m_Panel != null)
        {
            // Undoes the addUISort registration made in Start.
            m_Panel.removeUISort(this);
        }
    }
}
