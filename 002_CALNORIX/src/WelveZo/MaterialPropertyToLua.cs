/*
 * Static Lua bindings for the MaterialProperty component. Each method resolves the component from
 * its handle with GetCom and forwards its arguments to the same-named MaterialProperty method.
 * GetMainTexture also returns that method's result. The name-based setters pass a property name
 * string through. The ById setters pass an integer property id to MaterialProperty's id overloads
 * instead.
 */
using UnityEngine;

namespace WelveZo
{
    public class MaterialPropertyToLua : ComponentToLua<MaterialProperty>
    {
        public static void SetMaterial(int comHandle, Material mat)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetMaterial(mat);
        }
        public static void SetVector(int comHandle, string propertyName, Vector4 vector)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetVector(propertyName, vector);
        }
        public static void SetFloat(int comHandle, string propertyName, float value)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetFloat(propertyName, value);
        }

        /// <summary>
        /// Same as SetVector, except that the property is given as an integer id rather than a
        /// name.
        /// </summary>
        public static void SetVectorById(int comHandle, int propertyId, Vector4 vector)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetVector(propertyId, vector);
        }
        public static void SetFloatById(int comHandle, int propertyId, float value)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetFloat(propertyId, value);
        }
        public static void SetTextureById(int comHandle, int propertyId, Texture texture)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetTexture(propertyId, texture);
        }
        public static void SetIntById(int comHandle, int propertyId, int value)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetInt(propertyId, value);
        }
        /// <summary>
        /// The shader is given by name; resolving it is left to MaterialProperty.SetShader.
        /// </summary>
        public static void SetShader(int comHandle, string shaderName)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetShader(shaderName);
        }
        public static void SetMainTexture(int comHandle, Texture tex)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetMainTexture(tex);
        }
        public static Texture GetMainTexture(int comHandle)
        {
            MaterialProperty obj = GetCom(comHandle);
            return obj.GetMainTexture();
        }
        public static void RefreshMaterial(int comHandle)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.RefreshMaterial();
        }
        public static void SetColor(int comHandle, string propertyName, Color color)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetColor(propertyName,color);
        }
        public static void SetColorById(int comHandle, int propertyId, Color color)
        {
            MaterialProperty obj = GetCom(comHandle);
            obj.SetColor(propertyId, color);
        }
    }
}
