/*
 * Holds one quality profile's lighting, reflection and bloom choices and pushes them into Unity.
 * ActiveSetting switches the lights under a Quality object, sets the ambient light, loads the
 * scene and character reflection cubemaps as shader globals, applies the top light projector and
 * bloom, then clears the dirty flag. Every property setter marks the profile dirty, so callers can
 * tell when it has to be applied again. SetupMaterialProperty and CleanMaterialProperty do the
 * same work for a single renderer, writing or removing ambient, sun, addition light and cubemap
 * values in a RendererMaterialPropertyBlock. Cubemap loads are asynchronous, and each callback
 * writes its result only when AsyncWaitQueue accepts the key and id it was started with.
 */
using UnityEngine;
using System;

namespace Crystal
{
    // quality 设置类
    [Serializable]
    [ExecuteInEditMode]
    public class QualitySetting
    {
        /// <summary>
        /// Both global shader slots are used here: slot 0 carries the scene cubemap and slot 1 the
        /// character cubemap, both as globals and in per-renderer blocks.
        /// </summary>
        private static readonly string SceneCubeMapPropertyName = ShaderPropertyName.REFLECTION_CUBEMAP_GLOBAL0;
        private static readonly string CharacterCubeMapPropertyName = ShaderPropertyName.REFLECTION_CUBEMAP_GLOBAL1;

		[SerializeField][SetProperty("Scene")]
		QualityScene scene;
        public QualityScene Scene
        {
            get { return scene; }
            set { scene = value; setDirty(); }
        }

        [SerializeField][SetProperty("Character")]
        QualityCharacter character;
        public QualityCharacter Character
        {
            get { return character; }
            set { character = value; setDirty(); }
        }

        // bloom
        [SerializeField][SetProperty("Bloom")]
        QualityBloom bloom;
        public QualityBloom Bloom
        {
            get { return bloom; }
            set { bloom = value; setDirty(); }
        }

		//sun
		[SerializeField][SetProperty("Sun")]
		Light sun;
        public Light Sun
		{
			get { return sun;}
			set{sun = value; setDirty();}
		}
		
		// sun
		[SerializeField][SetProperty("CharacterSun")]
		Light characterSun;
        public Light CharacterSun
		{
			get {return characterSun;}
			set{characterSun = value; setDirty();}
		}
		
		// addition 
		[SerializeField][SetProperty("AdditionLights")]
		AdditionLight[] additionLights;
        public AdditionLight[] AdditionLights
		{
			get {return additionLights;}
			set{additionLights = value;setDirty();}
		}
		
		// ambient
		[SerializeField][SetProperty("AmbientLight")]
		Color ambientLight = Color.white;
        public Color AmbientLight
		{
			get { return ambientLight;}
			set{ambientLight = value; setDirty();}
		}
		
		/// <summary>
		/// Starts true, so a newly built setting counts as not yet applied until ActiveSetting
		/// calls CleanDirty.
		/// </summary>
		bool dirty = true;
		internal bool IsDirty{get {return dirty;}}
		void setDirty()
		{
			dirty = true;
		}
		
		internal void CleanDirty()
		{
			dirty = false;
		}
		
		public QualitySetting()
		{
			
		}

		// 激活该设置
		internal void ActiveSetting(Quality quality)
		{
			RenderSettings.ambientLight = ambientLight;
			
	
			// All active lights under the Quality object are switched off first, and then the
			// chosen sun and character sun are switched back on. Lights that are already inactive
			// are not returned by the default GetComponentsInChildren call, so they stay as they
			// are. The suns are switched on even if they sit outside this hierarchy.
			Light[] lights = quality.GetComponentsInChildren<Light>();
			foreach (var light in lights)
			{
				light.gameObject.SetActive(false);
			}
			if(Sun != null)
			    Sun.gameObject.SetActive(true);
			if(CharacterSun != null)
			    CharacterSun.gameObject.SetActive(true);
			
			// Addition lights get the same off-then-on pass, and null array slots or missing
			// objects are skipped.
			AdditionLight[] additions = quality.GetComponentsInChildren<AdditionLight>();
			foreach(var addition in additions)
			{
				addition.gameObject.SetActive(false);
			}
			if(AdditionLights != null)
			{
				foreach(var addition in AdditionLights)
				{
					if(addition != null && addition.gameObject != null)
						addition.gameObject.SetActive(true);
				}
			}
			
			// scene
			ActiveSceneSetting();
			
			// character
			ActiveCharacterSetting();
			
			ActiveBloomSetting();
			
			// This runs after every step has been started, so the cubemaps may still arrive later
			// through their callbacks.
			CleanDirty();
		}
		
		// 激活场景设置
		void ActiveSceneSetting()
		{

            // The key is fixed, so each call starts a new id under the same key, and the asset
            // callback checks that id before it writes. The else branch also runs when a scene
            // exists but has reflection turned off, and it sets the global cubemap to null.
            string asyncKey = "LoadQualitySceneCubemap";
            int queueId = AsyncWaitQueue.Singleton().AsyncStart(asyncKey);

            if (scene != null && scene.EnableReflectionCubemap )
            {
                scene.ReflectionCubemap.GetAsset(cubemap =>
                {
                    if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
                    {
                        ShaderParamHandler.SetGlobalTexture(SceneCubeMapPropertyName, cubemap);
                    }
                });
            }
		    else
            {
                if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
                {
                    ShaderParamHandler.SetGlobalTexture(SceneCubeMapPropertyName, null);
                }
            }

            // 顶部灯光
            if (scene == null)
                return;
            // With no scene this point is never reached, so the top light keeps its previous state
            // and no scene dirty flag is cleared. Range, intensity and power are pushed only while
            // the top light is enabled.
            TopLightProjector.SetEnable(scene.EnableTopLight);
            if (scene.EnableTopLight)
            {
                TopLightProjector.SetRange(scene.TopLightRange);
                TopLightProjector.SetIntensity(scene.TopLightIntensity);
                TopLightProjector.SetPower(scene.TopLightPower);
            }
            scene.CleanDirty();
		}
		
		// 激活bloom设置
		void ActiveBloomSetting()
		{
			// A null bloom turns the effect off rather than leaving the previous bloom in place.
			if(bloom == null)
				QualityBloomHandle.Disable();
			else
				QualityBloomHandle.ActivitySetting(bloom);
        }

        // 激活角色设置
        private void ActiveCharacterSetting()
        {
            // Follows the scene cubemap path for the character slot, but there is no further
            // character state to apply and the character's own dirty flag is left alone.
            string asyncKey = "LoadQualityCharacterCubemap";
            int queueId = AsyncWaitQueue.Singleton().AsyncStart( asyncKey);

            if (character != null && character.EnableReflectionCubemap)
            {
                character.ReflectionCubemap.GetAsset(cubemap =>
                {
                    if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
                    {
                        ShaderParamHandler.SetGlobalTexture(CharacterCubeMapPropertyName, cubemap);
                    }
                });
            }
            else
            {
                if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
                {
                    ShaderParamHandler.SetGlobalTexture(CharacterCubeMapPropertyName, null);
                }
            }
        }
		
		// 对场景物体的属性进行设置
		void SetupSceneMaterialProperty(RendererMaterialPropertyBlock property)
		{
		    // Only renderers on QualityScene.QualityObjLayer receive the scene cubemap. Other
		    // renderers return before any async request is started.
		    if (property.gameObject.layer != QualityScene.QualityObjLayer)
		        return;

		    // The block's hash code is appended so that each renderer's load is tracked on its own
		    // key, and CleanSceneMaterialProperty builds the same key.
		    string asyncKey = "LoadQualitySceneCubemapForPropertyBlock" + property.GetHashCode();
		    int queueId = AsyncWaitQueue.Singleton().AsyncStart(asyncKey);
            if (scene != null && scene.EnableReflectionCubemap )
		    {
		        // The delay counter holds back ActivityProperty on this block until the cubemap
		        // arrives. The callback calls RemoveDelayActive whether or not its result is
		        // accepted, so the counter comes back down once the callback fires.
		        property.AddDelayActive();
		        scene.ReflectionCubemap.GetAsset(cubemap =>
		        {
		            if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
		            {
		                property.SetTexture(SceneCubeMapPropertyName, cubemap);
		            }

		            property.RemoveDelayActive();
		        });
		    }
		    else
		    {
                if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
                {
                    property.SetTexture(SceneCubeMapPropertyName, null);
                }
		    }
		}

        // 清除场景物体的属性设置
		static void CleanSceneMaterialProperty(RendererMaterialPropertyBlock property)
		{
		    // Starts and completes a request under the same per-block key that
		    // SetupSceneMaterialProperty uses, and removes the scene cubemap only if AsyncComplete
		    // accepts it.
		    string asyncKey = "LoadQualitySceneCubemapForPropertyBlock" + property.GetHashCode();
		    int queueId = AsyncWaitQueue.Singleton().AsyncStart(asyncKey);

		    if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
		    {
		        property.RemoveTexture(SceneCubeMapPropertyName);
            }
		}

        // 对角色的属性进行设置
        void SetupCharacterMaterialProperty(RendererMaterialPropertyBlock property)
        {
            // Uses the same layer check, key scheme and delayed activation as the scene version,
            // but for the character layer and cubemap slot.
            if (property.gameObject.layer != QualityCharacter.QualityObjLayer)
                return;

            string asyncKey = "LoadQualityCharacterCubemapForPropertyBlock" + property.GetHashCode();
            int queueId = AsyncWaitQueue.Singleton().AsyncStart(asyncKey);
            if (character != null && character.EnableReflectionCubemap)
            {
                property.AddDelayActive();
                character.ReflectionCubemap.GetAsset(cubemap =>
                {
                    if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
                    {
                        property.SetTexture(CharacterCubeMapPropertyName, cubemap);
                    }

                    property.RemoveDelayActive();
                });
            }
            else
            {
                if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
                {
                    property.SetTexture(CharacterCubeMapPropertyName, null);
                }
            }
        }

        // 清除角色的属性设置
        static void CleanCharacterMaterialProperty(RendererMaterialPropertyBlock property)
        {
            string asyncKey = "LoadQualityCharacterCubemapForPropertyBlock" + property.GetHashCode();
            int queueId = AsyncWaitQueue.Singleton().AsyncStart(asyncKey);
            if (AsyncWaitQueue.Singleton().AsyncComplete(asyncKey, queueId))
            {
                property.RemoveTexture(CharacterCubeMapPropertyName);
            }
        }

		// 对材质属性进行设置
		internal void SetupMaterialProperty(RendererMaterialPropertyBlock property)
		{
			// Nothing in this method calls ActivityProperty, so these values wait in the block
			// until the caller activates it.
			property.SetColor(ShaderPropertyName.UNITY_AMBIENT_COLOR, ambientLight);
			
			// Sun takes precedence when both cull masks contain the renderer's layer. For example,
			// if both masks include layer 8, a layer-8 renderer gets only Sun's values. A layer
			// that neither sun lights has its sun values cleared.
			if(Sun != null && ((LayerMask)Sun.cullingMask).Contains(property.gameObject.layer))
			{
				Sun.FillMaterialPropertyBlock(property);
			}
			else if(CharacterSun != null && ((LayerMask)CharacterSun.cullingMask).Contains(property.gameObject.layer))
			{
				CharacterSun.FillMaterialPropertyBlock(property);
			}
			else
			{
				LightExtension.CleanMaterialPropertyBlock(property);
			}
			
			// A null slot at index i clears light layer i, so an addition light's position in the
			// array decides which layer it feeds.
			for(int i = 0; AdditionLights != null && i != AdditionLights.Length; ++ i)
			{
				var add = AdditionLights[i];
				if(add != null)
				{
					add.FillMaterialPropertyBlock(property);
				}
				else
				{
					AdditionLight.CleanMaterialPropertyBlock((AdditionLight.LightLayer)i, property);
				}
			}

		    SetupSceneMaterialProperty(property);
		    SetupCharacterMaterialProperty(property);
		}
		
		// 清除材质属性
		internal static void CleanMaterialProperty(RendererMaterialPropertyBlock property)
		{
			property.RemoveColor(ShaderPropertyName.UNITY_AMBIENT_COLOR);
			
			LightExtension.CleanMaterialPropertyBlock(property);
			
			// Clears every addition light layer from Light0 up to AdditionLight.MaxCount, however
			// long a setting's array is.
			for(AdditionLight.LightLayer i = AdditionLight.LightLayer.Light0; (int)i != AdditionLight.MaxCount; ++ i)
				AdditionLight.CleanMaterialPropertyBlock(i, property);

            CleanSceneMaterialProperty(property);
            CleanCharacterMaterialProperty(property);
        }
		
		/// <summary>
		/// Built with the plain constructor, so scene, character, bloom, both suns and the addition
		/// lights are null and ambient is white. Activating it turns off the child lights and bloom
		/// and clears both cubemap globals.
		/// </summary>
		internal static QualitySetting defaultSetting = new QualitySetting();
    }
}
