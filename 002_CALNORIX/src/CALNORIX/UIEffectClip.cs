/*
 * Clips effect renderers to an NGUI panel's clip area by turning the panel's clip rectangle into
 * the coordinates of its anchor camera and writing the rectangle to the _Clip vector of every
 * material. Start collects renderers and materials once, and Update recomputes the rectangle each
 * frame so the clip follows panel moves and scrolling.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CALNORIX
{
    public class UIEffectClip : MonoBehaviour
    {
        // 保存该特效的panel
        public UIPanel panel;
        private Transform m_panel_transform;
        private Camera m_cam;
        /// <summary>
        /// Filled in Start; Renderer.materials returns per-renderer material instances, so setting
        /// _Clip does not touch shared materials.
        /// </summary>
        public List<Renderer> renderers;
        public List<Material> mats;
        void Start()
        {
            if (panel != null)
            {
                m_panel_transform = panel.transform;
                // Without an anchor camera the clip is never applied; without a panel the lists
                // stay null, but exeClip stops at the transform check first.
                m_cam = panel.anchorCamera;
                renderers = new List<Renderer>();
                Renderer[] rends = GetComponentsInChildren<Renderer>(true);
                renderers.AddRange(rends);

                mats = new List<Material>();
                for (int i = 0; i != rends.Length; ++i)
                {
                    mats.AddRange(rends[i].materials);
                }
                exeClip();
            }
        }

		void exeClip()
		{
			// 特效layer区分打在了UI上
			if (m_panel_transform != null && m_cam != null && renderers.Count > 0)
			{
				// finalClipRegion holds the centre in x and y and the size in z and w, so centre
				// (0, 0) and size 200 by 100 give corners (-100, -50) and (100, 50).
				Vector4 cr = panel.finalClipRegion;
				Vector3 topleft = new Vector3(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f, 0.0f);
				Vector3 bottomright = new Vector3(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f, 0.0f);

				Vector3 worldTopLeft = m_panel_transform.TransformPoint(topleft);
				Vector3 worldBottomRight = m_panel_transform.TransformPoint(bottomright);

				// MultiplyPoint3x4 skips the perspective divide, so the result equals normalized
				// device coordinates only for an orthographic camera.
				Matrix4x4 M = m_cam.projectionMatrix * m_cam.worldToCameraMatrix;

				topleft = M.MultiplyPoint3x4(worldTopLeft);
				bottomright = M.MultiplyPoint3x4(worldBottomRight);

				// Packs the first corner's x and y, then the second corner's x and y.
				Vector4 clipRange = new Vector4(topleft.x, topleft.y, bottomright.x, bottomright.y);

				for (int i = 0; i != mats.Count; ++i)
				{
					if (mats[i] != null) mats[i].SetVector("_Clip", clipRange);
				}
			}
		}

		/// <summary>
		/// Runs every frame so the clip keeps up with panel movement and scrolling.
		/// </summary>
		void Update()
		{
			exeClip();
		}
	}

}
