/*
 * Thin helpers over Unity's global shader state. ShaderParamHandler sets global values and
 * keywords by name, turning each name into an id through ShaderPropertyIds. ShaderPropertyIds
 * calls Shader.PropertyToID once per distinct name and caches the result. ShaderPropertyName holds
 * the property and keyword names shared with the lighting code, including four pre-built names
 * each for addition light color, direction and keyword.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Crystal
{
    public static class ShaderParamHandler
    {
        /// <summary>
        /// Each global setter converts the name through the cached id lookup before calling the
        /// matching Shader global method.
        /// </summary>
        public static void SetGlobalColor(string propertyName, Color value)
        {
            Shader.SetGlobalColor(ShaderPropertyIds.Get(propertyName), value);
        }

        public static void SetGlobalVector(string propertyName, Vector4 value)
        {
            Shader.SetGlobalVector(ShaderPropertyIds.Get(propertyName), value);
        }

        public static void SetGlobalTexture(string propertyName, Texture value)
        {
            Shader.SetGlobalTexture(ShaderPropertyIds.Get(propertyName), value);
        }

        public static void SetGlobalMatrix(string propertyName, Matrix4x4 value)
        {
            Shader.SetGlobalMatrix(ShaderPropertyIds.Get(propertyName), value);
        }

        public static void SetGlobalFloat(string propertyName, float value)
        {
            Shader.SetGlobalFloat(ShaderPropertyIds.Get(propertyName), value);
        }

        /// <summary>
        /// Turns a global keyword on or off by its string name; keywords need no id lookup.
        /// </summary>
        public static void EnableKeyword(string keyword, bool enable)
        {
            if (enable)
            {
                Shader.EnableKeyword(keyword);
            }
            else
            {
                Shader.DisableKeyword(keyword);
            }
        }
    }

    public static class ShaderPropertyIds
    {
        private static Dictionary<string, int> lookup = new Dictionary<string, int>();

        /// <summary>
        /// The first call for a name stores the result of Shader.PropertyToID, and later calls
        /// return the stored id. A null name throws from the dictionary.
        /// </summary>
        public static int Get(string name)
        {
            // The check and the later read are two separate dictionary lookups for the same name.
            if (!lookup.ContainsKey(name))
            {
                lookup.Add(name, Shader.PropertyToID(name));
            }
            return lookup[name];
        }
    }

    public static class ShaderPropertyName
    {
        internal static readonly string UNITY_WORLD_SPACE_LIGHT_POS0 = "_WorldSpaceLightPos0";
        internal static readonly string UNITY_LIGHT_COLOR0 = "_LightColor0";
        /// <summary>
        /// Ambient color is stored under this name in each renderer's property block by
        /// QualitySetting.
        /// </summary>
        internal static readonly string UNITY_AMBIENT_COLOR = "glstate_lightmodel_ambient";

        internal static readonly string SCENE_TOP_LIGHT_WORLD2PROJECTOR_MATRIX = "CSL_SceneTopLightWorld2ProjectorMatrix";
        internal static readonly string SCENE_TOP_LIGHT_INTENSITY = "CSL_SceneTopLightIntensity";
        internal static readonly string SCENE_TOP_LIGHT_POWER = "CSL_SceneTopLightPower";

        public static readonly string KW_ENABLE_EMISSION = "CSL_EMISSION_ON";

        #region normal map
        public static readonly string KW_ENABLE_NORMAL_MAP = "CSL_NORMAL_MAP_ON";
        public static readonly string KW_NORMAL_MAP_USE_SCALE = "CSL_NORMAL_MAP_USE_SCALE";
        #endregion
              
        #region specular
        public static readonly string KW_ENABLE_SPECULAR = "CSL_SPECULAR_ON";
        public static readonly string KW_SPECULAR_USE_COLOR = "CSL_SPECULAR_USE_COLOR";
        #endregion

        public static readonly string KW_ENABLE_TOP_LIGHT = "CSL_TOP_LIGHT_ON";
        public static readonly string KW_LIGHTMAP_WITH_LAMBERT = "CSL_LIGHTMAP_WITH_LAMBERT";


        #region 反射
        public static readonly string REFLECTION_CUBEMAP_CUSTOM="_ReflectionCubemap";
        /// <summary>
        /// QualitySetting writes the scene cubemap to slot 0 and the character cubemap to slot 1.
        /// </summary>
        public static readonly string REFLECTION_CUBEMAP_GLOBAL0="CSL_GReflectionCubemap0";
        public static readonly string REFLECTION_CUBEMAP_GLOBAL1="CSL_GReflectionCubemap1";

        public static readonly string KW_REFLECTION_CUBEMAP_CUSTOM = "CSL_CUSTOM_REFL_CUBMAP";
        public static readonly string KW_REFLECTION_CUBEMAP_GLOBAL0 = "CSL_GLOBAL_REFL_CUBMAP0";
        public static readonly string KW_REFLECTION_CUBEMAP_GLOBAL1 = "CSL_GLOBAL_REFL_CUBMAP1";
        public static readonly string KW_REFLECTION_USE_FRESNEL = "CSL_REFL_USE_FRESNEL";
        public static readonly string KW_REFLECTION_USE_COLOR = "CSL_REFL_USE_COLOR";
        public static readonly string KW_BUMPMASKTEX_HALFUV = "CSL_BUMPMASKTEX_HALFUV";
        public static readonly string KW_MASK_ALPHA_SPECULAR = "CSL_MASK_ALPHA_SPECULAR";
        #endregion

        private static readonly string ADDITION_LIGHT_COLOR_PREFIX = "CSL_GAdditionLightColor";
        private static readonly string ADDITION_LIGHT_DIR_PREFIX = "CSL_GAdditionLightDir";
        private static readonly string KW_ADDITION_LIGHT_PREFIX = "CSL_ADDITION_LIGHT";
        

        

        #region addition light
        /// <summary>
        /// Equals the keyword array's length of four, which matches the four color names and four
        /// direction names.
        /// </summary>
        public static int MaxAdditionLightCount
        {
            get { return additionLightLightKeyworlds.Length; }
        }

        /// <summary>
        /// Indexes 0 to 3 are built once here so that common lookups do not allocate new strings.
        /// </summary>
        private static readonly string[] additionLightColorPropertyNames = 
        {
            ADDITION_LIGHT_COLOR_PREFIX+0,
            ADDITION_LIGHT_COLOR_PREFIX+1,
            ADDITION_LIGHT_COLOR_PREFIX+2,
            ADDITION_LIGHT_COLOR_PREFIX+3,
        };

        private static readonly string[] additionLightDirPropertyNames = 
        {
            ADDITION_LIGHT_DIR_PREFIX+0,
            ADDITION_LIGHT_DIR_PREFIX+1,
            ADDITION_LIGHT_DIR_PREFIX+2,
            ADDITION_LIGHT_DIR_PREFIX+3,
        };

        private static readonly string[] additionLightLightKeyworlds = 
        {
            KW_ADDITION_LIGHT_PREFIX+0,
            KW_ADDITION_LIGHT_PREFIX+1,
            KW_ADDITION_LIGHT_PREFIX+2,
            KW_ADDITION_LIGHT_PREFIX+3,
        };
       
        public static string GetAdditionLightKeyworld(int index)
        {
            // Indexes 0 to 3 return the pre-built strings. A higher index builds the name by
            // concatenation, so index 5 gives "CSL_ADDITION_LIGHT5" as a new string on each call.
            // A negative index throws from the array access.
            return additionLightLightKeyworlds.Length <= index ? (KW_ADDITION_LIGHT_PREFIX + index) : additionLightLightKeyworlds[index];
        }

        public static string GetAdditionLightColor(int index)
        {
            // Uses the same lookup as the keyword version, for color property names.
            return additionLightColorPropertyNames.Length <= index ? (ADDITION_LIGHT_COLOR_PREFIX + index) : additionLightColorPropertyNames[index];
        }

        public static string GetAdditionLightDir(int index)
        {
            // Uses the same lookup as the keyword version, for direction property names.
            return additionLightDirPropertyNames.Length <= index ? (ADDITION_LIGHT_DIR_PREFIX + index) : additionLightDirPropertyNames[index];
        }
        #endregion
    }
}
