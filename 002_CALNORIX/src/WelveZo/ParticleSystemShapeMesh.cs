/*
 * At start, makes the particle system emit from a renderer found some levels up its parent chain,
 * and feeds that renderer's mesh to the shape module.
 */
using UnityEngine;

namespace WelveZo
{
    public class ParticleSystemShapeMesh : MonoBehaviour
    {
        [SerializeField]
        int meshLayer = 0;
        void Start()
        {
            ParticleSystem particle_system = GetComponent<ParticleSystem>();
            if (particle_system != null)
            {
                Transform trans = particle_system.transform;
                // The increment makes the loop climb meshLayer+1 levels. With meshLayer 0 the loop
                // checks i=0, steps to the parent, then stops at i=1, so the direct parent's
                // renderer is used. Running out of parents leaves trans null, and then nothing is
                // changed.
                ++meshLayer;
                for (int i = 0; i != meshLayer && trans != null; trans = trans.parent, ++i)
                { }
                if (trans != null)
                {
                    Renderer renderer = trans.GetComponent<Renderer>();
                    if (renderer != null)
                    {

                        if (renderer is MeshRenderer)
                        {
                            ParticleSystem.ShapeModule sm = particle_system.shape;
                            MeshRenderer m = renderer as MeshRenderer;
                            sm.mesh = m.additionalVertexStreams;
                            sm.meshRenderer = m;
                        }
                        else if (renderer is SkinnedMeshRenderer)
                        {
                            ParticleSystem.ShapeModule sm = particle_system.shape;
                            SkinnedMeshRenderer m = renderer as SkinnedMeshRenderer;
                            sm.mesh = m.sharedMesh;
                            sm.skinnedMeshRenderer = m;
                        }
                    }
                }
            }
        }
    }
}
