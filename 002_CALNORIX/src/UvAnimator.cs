/*
 * Plays a sprite-sheet animation by shifting the main texture's offset and scale to one tile per
 * frame.
 */
using UnityEngine;
public class UvAnimator : MonoBehaviour
{
    Renderer m_Renderer;
    Material m_Material;
    public float tileX = 24f;
    public float tileY = 1f;
    public float fps = 10f;
    void Start()
    {
        m_Renderer = GetComponent<Renderer>();
        if (m_Renderer != null)
        {
            m_Material = m_Renderer.material;
        }
    }
    void Update()
    {
        int frame = (int)(Time.time * fps);
        frame %= (int)(tileX * tileY);
        Vector2 texSize = new Vector2(1f / tileX, 1f / tileY);
        // Example: at time 3.7 s and 10 fps, frame is 37 % 24 = 13, giving column 13 and row
        // (int)(13 / 24f) = 0, so the offset is (13/24, 0).
        int tileMapX = (int)(frame % tileX);
        int tileMapY = (int)(frame / tileX);
        Vector2 offSet = new Vector2(tileMapX * texSize.x, tileMapY * texSize.y);
        if (m_Material != null)
        {
            m_Material.SetTextureOffset("_MainTex", offSet);
            m_Material.SetTextureScale("_MainTex", texSize);
        }
    }
}
