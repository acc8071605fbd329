/*
 * Lazily locates the interface camera, from the serialized reference or else the object tagged
 * GuiCamera, and exposes it and its parent as the interface root. The screen scale is stored on
 * the singleton and pushed into the camera's orthographic size. On start, every listed font gets
 * the hidden character string rendered into its texture so those glyphs are ready before use.
 */
using System;
using UnityEngine;
using WelveZo;
using Nirvana;

namespace CALNORIX
{
    public class PanelManager : MonoSingleton<PanelManager>
    {
        /// <summary>
        /// Cached camera transform; it stays null if no camera is found, and the lookup is retried
        /// on the next read.
        /// </summary>
        Transform parent = null;
        int parentHandle;
        [SerializeField]
        Camera uiCamera;

        [SerializeField]
        Font[] cacheChsfonts;

        [SerializeField, HideInInspector]
        string fontCacheChs;

        float s_ScreenScale = 1.0f;

        void Start()
        {
            foreach (Font fo in cacheChsfonts)
            {
                CacheFontCharacters(fo);
            }
            // The font array is dropped after caching so the component no longer holds those
            // references.
            cacheChsfonts = null;
        }

        public Transform Parent {
            get {
                if (parent == null) {
                    GameObject parentObject = null;
                    if (uiCamera == null) {
                        parentObject = GameObject.FindWithTag("GuiCamera");
                    } else {
                        parentObject = uiCamera.gameObject;
                    }

                    if (parentObject != null) {
                        parent = parentObject.transform;
                    }
                }

                return parent;
            }
        }

        public int ParentHandle
        {
            get
            {
                // The handle is created once from Parent's game object and then reused; Parent
                // must resolve to a non-null transform here or the access throws.
                if (parentHandle == ToLuaAccelerator.NULL)
                {
                    parentHandle = LuaObjectPool.singleton().NewGameObject(Parent.gameObject,ToLuaAccelerator.NULL);
                }
                return parentHandle;
            }
        }

        public float RootScale
        {
            // Assumes the camera sits under a root transform, and reads only that root's x scale.
            get { return Parent.parent.localScale.x; }
        }

        public Transform Root
        {
            get { return Parent.parent; }
        }

        public static float GetScreenScale()
        {
            if (PanelManager.Singleton() == null)
            {
                return 1.0f;
            }
            return PanelManager.Singleton().s_ScreenScale;
        }

        public void SetScreenScale(float scale)
        {
            s_ScreenScale = scale;
            RefreshUiCameraScale();
        }

        public void RefreshUiCameraScale()
        {
            if (uiCamera != null)
            {
                // Reads the value back through the static accessor, so it uses the singleton's
                // scale.
                uiCamera.orthographicSize = GetScreenScale();
            }
        }

        public void CacheFontCharacters(Font fo)
        {
            if (!System.String.IsNullOrEmpty(fontCacheChs))
            {
                fo.RequestCharactersInTexture(fontCacheChs);
            }
        }


        protected override void OnDestroy()
        {
            parent = null;
            uiCamera = null;
            cacheChsfonts = null;

            base.OnDestroy();
        }
    }
}
