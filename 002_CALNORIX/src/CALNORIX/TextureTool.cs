/*
 * Provides two per-pixel image helpers, each of which builds a new texture and leaves the source
 * untouched. One cuts a circular shape by making pixels outside the circle transparent; the other
 * resamples the image to a new size. Both read the source with GetPixelBilinear, so the source
 * must be readable, and both call Apply to upload the result.
 */
using UnityEngine;

namespace CALNORIX
{
    /// <summary>
    /// 纹理工具类
    /// </summary>
    public class TextureTool
    {
        /// <summary>
        /// 裁剪纹理
        /// </summary>
        /// <param name="source">输入图片源</param>
        /// <param name="radius">圆半径</param>
        /// <returns></returns>
        public static Texture2D CutTexture(Texture2D source, float radius = .5f)
        {
            Texture2D nTex = new Texture2D(source.width, source.height, TextureFormat.RGBA32, false);
            var oneW = 1f / nTex.width;
            var oneH = 1f / nTex.height;
            // radius is in UV units, where 0.5 reaches the texture edges. Comparing squared
            // distances avoids a square root.
            float radiusMul = radius * radius;
            for (int i = 0; i < nTex.height; i++)
            {
                for (int j = 0; j < nTex.width; j++)
                {
                    // Sampling uses (j + 1) / width, which shifts the image one pixel toward the
                    // top right. For a 100x100 texture with radius 0.5, pixel (0,0) samples at
                    // 0.01; its squared distance, 2 × 0.49² = 0.4802, exceeds 0.25, so it becomes
                    // transparent. Pixel (49,49) samples at 0.5, the centre, and keeps its alpha.
                    var x = oneW * (j + 1);
                    var y = oneH * (i + 1);
                    var color = source.GetPixelBilinear(x, y);
                    if ((x - .5f) * (x - .5f) + (y - .5f) * (y - .5f) > radiusMul)
                    {
                        color.a = 0f;
                    }
                    nTex.SetPixel(j, i, color);
                }
            }
            nTex.Apply();
            return nTex;
        }

        /// <summary>
        /// 缩放纹理
        /// </summary>
        /// <param name="source">输入图片源</param>
        /// <param name="targetWidth">缩放的宽度</param>
        /// <param name="targetHeight">缩放的高度</param>
        /// <returns></returns>
        public static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            // The result keeps the source's format and has no mipmaps.
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);

            for (int j = 0; j < result.height; ++j)
            {
                for (int i = 0; i < result.width; ++i)
                {

                    // Each target pixel samples the source at i / width. When scaling from 200
                    // wide to 100, pixel 10 reads u = 0.1, which blends neighbouring source
                    // pixels.
                    UnityEngine.Color newColor = source.GetPixelBilinear((float)i / (float)result.width, (float)j / (float)result.height);
                    result.SetPixel(i, j, newColor);

                }
            }

            result.Apply();

            return result;
        }
    }
}
