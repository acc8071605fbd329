/*
 * A lazily created, process-wide cache that maps shader names to shaders found through
 * Shader.Find.
 */
using UnityEngine;

using System.Collections.Generic;

using Nirvana;

namespace WelveZo
{
    public class ShaderHolder
    {
        /// <summary>
        /// Created on the first Singleton call; the public constructor still allows separate
        /// instances, each with its own cache.
        /// </summary>
        static ShaderHolder p_Singleton;

        static Logger logger = LogSystem.GetLogger("ShaderHolder");

        private Dictionary<string, Shader> m_Cache = new Dictionary<string, Shader>();

        public ShaderHolder()
        {
        }

        public static ShaderHolder Singleton()
        {
            if (p_Singleton == null)
            {
                p_Singleton = new ShaderHolder();
            }

            return p_Singleton;
        }

        public Shader Get(string shaderName)
        {
            Shader sh = null;
            // Only successful lookups are cached, so a missing name is searched for and logged
            // again on every call, and the caller gets null.
            if (!m_Cache.TryGetValue(shaderName, out sh))
            {
                sh = Shader.Find(shaderName);
                if (sh == null)
                {
                    logger.LogError("Get shader error!Shader Not Exist:" + shaderName);
                }
                else
                {
                    m_Cache.Add(shaderName, sh);
                }
            }

            return sh;
        }


    }
}
