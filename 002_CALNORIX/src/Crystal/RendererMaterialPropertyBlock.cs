/*
 * Keeps one MaterialPropertyBlock per renderer, along with dictionaries that mirror each float,
 * color, matrix, texture and vector value set on it, keyed by shader property id. A Set call
 * writes to its dictionary and, unless a rebuild is pending, also to the block. A Remove call
 * drops the dictionary entry and marks the block for rebuild. ActivityProperty rebuilds the block
 * from the dictionaries when needed and assigns it to the Renderer. While the delay counter is
 * above zero, it only records that an activation is owed. Values reach the renderer only through
 * ActivityProperty: a direct call, an activityImmediately flag, or RemoveDelayActive releasing the
 * last delay.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Crystal
{
    // 对材质进行特定属性设置
    [DisallowMultipleComponent, RequireComponent(typeof(Renderer)), ExecuteInEditMode]
    public class RendererMaterialPropertyBlock : MonoBehaviour
    {
        Renderer rendererCache;
        /// <summary>
        /// Fetched lazily, and fetched again whenever the cached reference compares equal to null
        /// under Unity's object equality, for example after the Renderer has been destroyed.
        /// </summary>
        Renderer RendererCache
        {
            get
            {
                if (rendererCache == null && gameObject != null)
                {
                    rendererCache = GetComponent<Renderer>();
                }
                return rendererCache;
            }
        }

        MaterialPropertyBlock propertyBlock;
        MaterialPropertyBlock PropertyBlock
        {
            // Created on first access and then reused; Clean and rebuilds empty it but never
            // replace it.
            get { return propertyBlock ?? (propertyBlock = new MaterialPropertyBlock()); }
        }

        Dictionary<int, float> floatPropertys;
        /// <summary>
        /// Passing false returns null instead of allocating; the rebuild uses this for every type
        /// to skip types that were never set.
        /// </summary>
        Dictionary<int, float> getFloatPropertys(bool create = true)
        {
            if (create && floatPropertys == null)
            {
                floatPropertys = new Dictionary<int, float>();
            }
            return floatPropertys;
        }

        Dictionary<int, Color> colorPropertys;
        Dictionary<int, Color> getColorPropertys(bool create = true)
        {
            if (create && colorPropertys == null)
            {
                colorPropertys = new Dictionary<int, Color>();
            }
            return colorPropertys;
        }

        Dictionary<int, Matrix4x4> matrixPropertys;
        Dictionary<int, Matrix4x4> getMatrixPropertys(bool create = true)
        {
            if (create && matrixPropertys == null)
            {
                matrixPropertys = new Dictionary<int, Matrix4x4>();
            }
            return matrixPropertys;
        }

        Dictionary<int, Texture> texturePropertys;
        Dictionary<int, Texture> getTexturePropertys(bool create = true)
        {
            if (create && texturePropertys == null)
            {
                texturePropertys = new Dictionary<int, Texture>();
            }
            return texturePropertys;
        }

        Dictionary<int, Vector4> vectorPropertys;
        Dictionary<int, Vector4> getVectorPropertys(bool create = true)
        {
            if (create && vectorPropertys == null)
            {
                vectorPropertys = new Dictionary<int, Vector4>();
            }
            return vectorPropertys;
        }

        /// <summary>
        /// True when the block still holds values that must be dropped. While it is true, Set calls
        /// only update the dictionaries, because the rebuild will replay them.
        /// </summary>
        bool needRebuild = false;

        /// <summary>
        /// Records that ActivityProperty was called while activation was delayed.
        /// </summary>
        bool needActive = false;

        /// <summary>
        /// Counts outstanding AddDelayActive calls; any nonzero value defers ActivityProperty.
        /// </summary>
        int delayActiveCounter = 0;

        #region public method
        public void SetFloat(string name, float value, bool activityImmediately = false)
        {
            // The string overloads resolve the id through the cached ShaderPropertyIds lookup and
            // otherwise behave like the id overloads.
            SetFloat(ShaderPropertyIds.Get(name), value, activityImmediately);
        }

        public void SetFloat(int nameID, float value, bool activityImmediately = false)
        {
            Dictionary<int, float> dict = getFloatPropertys();
            // An existing id is overwritten, so each id keeps one value per type.
            if (dict.ContainsKey(nameID))
            {
                dict[nameID] = value;
            }
            else
            {
                dict.Add(nameID, value);
            }

            // The block is not written while a rebuild is pending, because rebuildPropertyBlock
            // clears it and replays every dictionary entry, including this one.
            if (!needRebuild)
            {
                PropertyBlock.SetFloat(nameID, value);
            }

            if (activityImmediately)
            {
                ActivityProperty();
            }
        }

        public void RemoveFloat(string name, bool activityImmediately = false)
        {
            RemoveFloat(ShaderPropertyIds.Get(name), activityImmediately);
        }

        public void RemoveFloat(int nameID, bool activityImmediately = false)
        {
            Dictionary<int, float> dict = getFloatPropertys();
            // Only an id that was present triggers a rebuild and activation. Removing an unknown
            // id does nothing, even when activityImmediately is set.
            if (dict.Remove(nameID))
            {
                needRebuild = true;
                if (activityImmediately)
                {
                    ActivityProperty();
                }
            }
        }

        public void SetColor(string name, Color value, bool activityImmediately = false)
        {
            SetColor(ShaderPropertyIds.Get(name), value, activityImmediately);
        }

        public void SetColor(int nameID, Color value, bool activityImmediately = false)
        {
            Dictionary<int, Color> dict = getColorPropertys();
            if (dict.ContainsKey(nameID))
            {
                dict[nameID] = value;
            }
            else
            {
                dict.Add(nameID, value);
            }

            if (!needRebuild)
            {
                PropertyBlock.SetColor(nameID, value);
            }

            if (activityImmediately)
            {
                ActivityProperty();
            }
        }

        public void RemoveColor(string name, bool activityImmediately = false)
        {
            RemoveColor(ShaderPropertyIds.Get(name), activityImmediately);
        }

        public void RemoveColor(int nameID, bool activityImmediately = false)
        {
            Dictionary<int, Color> dict = getColorPropertys();
            if (dict.Remove(nameID))
            {
                needRebuild = true;
                if (activityImmediately)
                {
                    ActivityProperty();
                }
            }
        }

        public void SetMatrix(string name, Matrix4x4 value, bool activityImmediately = false)
        {
            SetMatrix(ShaderPropertyIds.Get(name), value, activityImmediately);
        }

        public void SetMatrix(int nameID, Matrix4x4 value, bool activityImmediately = false)
        {
            Dictionary<int, Matrix4x4> dict = getMatrixPropertys();
            if (dict.ContainsKey(nameID))
            {
                dict[nameID] = value;
            }
            else
            {
                dict.Add(nameID, value);
            }

            if (!needRebuild)
            {
                PropertyBlock.SetMatrix(nameID, value);
            }

            if (activityImmediately)
            {
                ActivityProperty();
            }
        }

        public void RemoveMatrix(string name, bool activityImmediately = false)
        {
            RemoveMatrix(ShaderPropertyIds.Get(name), activityImmediately);
        }

        public void RemoveMatrix(int nameID, bool activityImmediately = false)
        {
            Dictionary<int, Matrix4x4> dict = getMatrixPropertys();
            if (dict.Remove(nameID))
            {
                needRebuild = true;
                if (activityImmediately)
                {
                    ActivityProperty();
                }
            }
        }

        public void SetTexture(string name, Texture value, bool activityImmediately = false)
        {
            SetTexture(ShaderPropertyIds.Get(name), value, activityImmediately);
        }

        public void SetTexture(int nameID, Texture value, bool activityImmediately = false)
        {
            Dictionary<int, Texture> dict = getTexturePropertys();
            if (dict.ContainsKey(nameID))
            {
                dict[nameID] = value;
            }
            else
            {
                dict.Add(nameID, value);
            }

            // A null texture stays in the dictionary but is never written to the block, so it
            // forces a rebuild that leaves it out. For example, SetTexture(id, null) after a real
            // texture, followed by ActivityProperty, clears the block and replays everything
            // except that texture.
            if (value == null)
            {
                needRebuild = true;
            }
            else if (!needRebuild)
            {
                PropertyBlock.SetTexture(nameID, value);
            }

            if (activityImmediately)
            {
                ActivityProperty();
            }
        }

        public void RemoveTexture(string name, bool activityImmediately = false)
        {
            RemoveTexture(ShaderPropertyIds.Get(name), activityImmediately);
        }

        public void RemoveTexture(int nameID, bool activityImmediately = false)
        {
            Dictionary<int, Texture> dict = getTexturePropertys();
            if (dict.Remove(nameID))
            {
                needRebuild = true;
                if (activityImmediately)
                {
                    ActivityProperty();
                }
            }
        }

        public void SetVector(string name, Vector4 value, bool activityImmediately = false)
        {
            SetVector(ShaderPropertyIds.Get(name), value, activityImmediately);
        }

        public void SetVector(int nameID, Vector4 value, bool activityImmediately = false)
        {
            Dictionary<int, Vector4> dict = getVectorPropertys();
            if (dict.ContainsKey(nameID))
            {
                dict[nameID] = value;
            }
            else
            {
                dict.Add(nameID, value);
            }

            if (!needRebuild)
            {
                PropertyBlock.SetVector(nameID, value);
            }

            if (activityImmediately)
            {
                ActivityProperty();
            }
        }

        public void RemoveVector(string name, bool activityImmediately = false)
        {
            RemoveVector(ShaderPropertyIds.Get(name), activityImmediately);
        }

        public void RemoveVector(int nameID, bool activityImmediately = false)
        {
            Dictionary<int, Vector4> dict = getVectorPropertys();
            if (dict.Remove(nameID))
            {
                needRebuild = true;
                if (activityImmediately)
                {
                    ActivityProperty();
                }
            }
        }

        public void AddDelayActive()
        {
            // Each call needs a matching RemoveDelayActive, or activation stays deferred.
            delayActiveCounter++;
        }

        // 被动激活一次
        public void RemoveDelayActive()
        {
            // The counter never goes below zero. For example, two pending loads raise it to 2, and
            // an ActivityProperty call in the meantime sets needActive. The first callback lowers
            // it to 1 with no effect, and the second lowers it to 0 and applies the block once.
            if (delayActiveCounter > 0)
            {
                delayActiveCounter--;
            }
            if (delayActiveCounter == 0 && needActive)
            {
                ActivityProperty();
            }
        }

        // 清除属性
        public void Clean(bool activityImmediately = false)
        {
            // The dictionaries are emptied but stay allocated. needRebuild is not reset, so a
            // pending rebuild still runs and produces an empty block.
            PropertyBlock.Clear();

            if (texturePropertys != null)
            {
                texturePropertys.Clear();
            }

            if (vectorPropertys != null)
            {
                vectorPropertys.Clear();
            }

            if (floatPropertys != null)
            {
                floatPropertys.Clear();
            }

            if (colorPropertys != null)
            {
                colorPropertys.Clear();
            }

            if (matrixPropertys != null)
            {
                matrixPropertys.Clear();
            }

            if (activityImmediately)
            {
                ActivityProperty();
            }
        }
        #endregion

        #region protected method----------------------
        // 激活属性
        public void ActivityProperty()
        {
            // 被动激活中
            if (delayActiveCounter != 0)
            {
                // The call is deferred; the last RemoveDelayActive performs it.
                needActive = true;
                return;
            }

            if (needRebuild)
            {
                // The flag is cleared only after the replay, so every value set while it was true
                // is already in the dictionaries and is included.
                rebuildPropertyBlock();
                needRebuild = false;
            }

            if (RendererCache != null)
            {
                // With no Renderer, the block is still rebuilt and needActive is still cleared, so
                // the owed activation is dropped.
                RendererCache.SetPropertyBlock(PropertyBlock);
            }

            needActive = false;
        }

        void rebuildPropertyBlock()
        {
            // Starting from an empty block is what makes removed ids disappear. Replay order does
            // not matter, because ids are unique within each type.
            PropertyBlock.Clear();

            // float
            Dictionary<int, float> floatdict = getFloatPropertys(false);
            if (floatdict != null)
            {
                foreach (var item in floatdict)
                {
                    PropertyBlock.SetFloat(item.Key, item.Value);
                }
            }


            // color
            Dictionary<int, Color> colordict = getColorPropertys(false);
            if (colordict != null)
            {
                foreach (var item in colordict)
                {
                    PropertyBlock.SetColor(item.Key, item.Value);
                }
            }


            // matrix
            Dictionary<int, Matrix4x4> matrixdict = getMatrixPropertys(false);
            if (matrixdict != null)
            {
                foreach (var item in matrixdict)
                {
                    PropertyBlock.SetMatrix(item.Key, item.Value);
                }
            }


            // texture
            Dictionary<int, Texture> texturedict = getTexturePropertys(false);
            if (texturedict != null)
            {
                foreach (var item in texturedict)
                {
                    // Null entries left by SetTexture(id, null) are skipped here.
                    if (item.Value != null)
                    {
                        PropertyBlock.SetTexture(item.Key, item.Value);
                    }
                }
            }


            // vector
            Dictionary<int, Vector4> vectordict = getVectorPropertys(false);
            if (vectordict != null)
            {
                foreach (var item in vectordict)
                {
                    PropertyBlock.SetVector(item.Key, item.Value);
                }
            }
        }
        #endregion
    }
}
