/*
 * Renders 3D models into a RenderTexture and shows it on an NGUI UITexture, with drag-to-rotate
 * and a click callback on the texture owner. The static create method attaches or reuses the
 * component and stores the owner, type, size and uvRate. SetRenderTextureParam and SetCameraParam
 * fill fields that TrueCreate reads only once, so they must be called before the first model is
 * shown. ShowModel waits until OnEnable has run, then TrueCreate takes a camera holder from
 * GameObjectPool, builds the texture and claims a layer from the shared RenderCamerHolder.layers
 * list. TureShowModel then parents each model under the holder child named by type, and Release
 * hands the layer, texture and holder back.
 */
namespace CALNORIX
{
    using System.Collections.Generic;
    using UnityEngine;

    public class RenderTextureCreator : MonoBehaviour
    {
        /// <summary>
        /// Handlers keyed by event name; the texture's click listener only invokes the entry stored
        /// under key, so handlers stored under any other name are never called here.
        /// </summary>
        public Dictionary<string, System.Action> onClick = new Dictionary<string, System.Action>();
        private static string key = "click";
        /// <summary>
        /// Guards TrueCreate so the holder and RenderTexture are built at most once per instance,
        /// whether ShowModel or OnEnable gets there first.
        /// </summary>
        private bool is_first_create = true;
        /// <summary>
        /// Set by Release; after that ShowModel destroys the models still tracked instead of
        /// showing the new one.
        /// </summary>
        private bool have_release;
        /// <summary>
        /// False until the first OnEnable; before that ShowModel only stores its arguments for
        /// OnEnable to replay.
        /// </summary>
        private bool have_enable;
        /// <summary>
        /// Model name to the layer recorded when that model was shown.
        /// </summary>
        public Dictionary<string, int> s_renderDict = new Dictionary<string, int>();
        /// <summary>
        /// Model name to the uniform scale given to parent, so ChangeShowModel can restore it when
        /// switching models.
        /// </summary>
        public Dictionary<string, float> s_renderscale = new Dictionary<string, float>();
        /// <summary>
        /// Name of the current model; drag rotation looks it up under parent by this name.
        /// </summary>
        private string now_name = string.Empty;
        /// <summary>
        /// Models shown through this instance; ChangeShowModel activates or hides them by name.
        /// </summary>
        private List<GameObject> ModelGameObject = new List<GameObject>();
        private RenderTextureQuality lightCollection;
        private int s_layer_start;
        private int s_camera_offset;
        /// <summary>
        /// Layer claimed from RenderCamerHolder in TrueCreate and removed from its layers list by
        /// Release.
        /// </summary>
        public int now_layer;
        private Camera m_renderCamera;
        private Transform parent;
        public UITexture m_uiTexture;
        private Transform s_renderCamerHolder;
        /// <summary>
        /// Same holder as s_renderCamerHolder, but Release sets it to null, so a non-null value
        /// marks a live holder for OnEnable, OnDisable and Release.
        /// </summary>
        private Transform destory_renderCamerHolder;
        private GameObject add_model;
        private string model_name;
        private bool model_adjust;
        private float model_base_height = 2;
        private GameObject tex_owner;
        private string type;
        private Vector2 size;
        private float texScale;
        private int antiAl;
        /// <summary>
        /// Fraction of the texture width trimmed, half on each side; 0.2 gives a uvRect with x 0.1
        /// and width 0.8.
        /// </summary>
        private float uvRate;
        /// <summary>
        /// The render_ and camera_ ints are cast to Unity enums or used as camera values in
        /// TrueCreate, and they stay 0 if never set.
        /// </summary>
        private int render_antiAliasing;
        private int render_rendertextureformat;
        private int render_depthbuffer;
        private int render_wrapmode;
        private int render_filtermodel;
        private int camera_fieldOfView;
        private int camera_farClipPlane;
        private int start_layer
        {
            get
            {
                return s_layer_start;

            }
            set
            {
                s_layer_start = value;
            }
        }

        public Camera renderCamera
        {
            get
            {
                return m_renderCamera;
            }
        }

        public UITexture uiTexture
        {
            get
            {
                return m_uiTexture;
            }
        }

        /// <summary>
        /// Reads false and ignores writes until TrueCreate has set the camera; setting it toggles
        /// the camera's GameObject.
        /// </summary>
        public bool run
        {
            get
            {
                return m_renderCamera != null && m_renderCamera.gameObject.activeSelf;
            }
            set
            {
                if (m_renderCamera != null)
                {
                    m_renderCamera.gameObject.SetActive(value);
                }

            }
        }

        /// <summary>
        /// The camera always sits on s_layer_start and culls only that layer; the argument only
        /// shifts the camera's parent along x by (layer - s_layer_start) * s_camera_offset, so
        /// start 20, offset 100 and layer 23 give x = 300.
        /// </summary>
        public void SetCameraLayer(int layer)
        {
            if (m_renderCamera != null)
            {
                m_renderCamera.gameObject.layer = s_layer_start;
                m_renderCamera.cullingMask = 1 << s_layer_start;
                int offset = (layer - s_layer_start) * s_camera_offset;
                m_renderCamera.gameObject.transform.parent.localPosition = new Vector3(offset, 0, 0);
            }
        }

        /// <summary>
        /// Requires a CameraFlow on the camera object and a non-null model, because neither
        /// GetComponent result nor model is checked.
        /// </summary>
        public void SetModelCameraFlow(GameObject model, float cameraposition_y, float cameraposition_z)
        {
            if (m_renderCamera != null)
            {
                CameraFlow camerflow = m_renderCamera.gameObject.GetComponent<CameraFlow>();
                camerflow.character = model.transform;
                camerflow.cameraposition_y = cameraposition_y;
                camerflow.cameraposition_z = cameraposition_z;
            }
        }

        /// <summary>
        /// Puts the camera back at its local origin and detaches the follow target; also requires a
        /// CameraFlow on the camera.
        /// </summary>
        public void RemoveModelCameraFlow()
        {
            if (m_renderCamera != null)
            {
                CameraFlow camerflow = m_renderCamera.gameObject.GetComponent<CameraFlow>();
                m_renderCamera.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                camerflow.character = null;
            }
        }

        /// <summary>
        /// Activates only models whose name matches exactly; if no scale was recorded for name,
        /// parent keeps its previous scale.
        /// </summary>
        public void ChangeShowModel(string name)
        {
            now_name = name;
            for (int i = 0; i < ModelGameObject.Count; i++)
            {
                if (ModelGameObject[i].name == name)
                {
                    ModelGameObject[i].SetActive(true);
                }
                else
                {
                    ModelGameObject[i].SetActive(false);
                }
            }
            if (s_renderscale.ContainsKey(name))
            {
                float fix_scale = s_renderscale[name];
                parent.localScale = new Vector3(fix_scale, fix_scale, fix_scale);
            }
        }

        // 添加模型以及设置灯光相关的东西
        private void TureShowModel(GameObject model, string name, bool adjust = false, float base_height = 2)
        {
            // A null model returns before any state changes, so now_name and the dictionaries are
            // untouched.
            if (model == null)
            {
                return;
            }
            // Parenting under parent lets the per-model scale below act on the model through its
            // parent.
            model.transform.parent = parent;
            now_name = name;
            s_renderDict[name] = now_layer;
            // The recorded layer is now_layer from TrueCreate, so every model shown by one
            // instance gets the same camera shift.
            SetCameraLayer(s_renderDict[name]);
            if (adjust)
            {
                // adjust requires an ActorObject on the model; its TopPoint height sets the scale.
                ActorObject ao = model.GetComponent<ActorObject>();
                float actor_top = 0;
                if (ao.TopPoint != null)
                {
                    actor_top = ao.TopPoint.localPosition.y;
                }
                else
                {
                    actor_top = 2;
                }
                // The scale is base_height / actor_top: a TopPoint at y = 4 with base_height 2
                // gives 0.5, and without a TopPoint the height 2 gives 1 at the default base.
                float fix_scale = 1 / (actor_top / base_height);
                parent.localScale = new Vector3(fix_scale, fix_scale, fix_scale);
                s_renderscale[name] = fix_scale;
                
            }
            else
            {
                s_renderscale[name] = 1;
                parent.localScale = new Vector3(1, 1, 1);
            }
            
            // Inactive children are included, so meshes shown later also cast and receive shadows.
            SkinnedMeshRenderer[] skms = model.GetComponentsInChildren<SkinnedMeshRenderer>(true);
            if( skms != null )
			{
				for( int i = 0; i != skms.Length; ++i )
				{
					skms[i].receiveShadows = true;
					skms[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
				}
			}
            // Puts the whole model hierarchy on the camera's layer so its cullingMask renders it.
            NGUITools.SetLayer( model, m_renderCamera.gameObject.layer);
            // The model is deactivated while its transform is reset and then reactivated, so its
            // components get OnDisable and OnEnable again; the scale stays at one because any fit
            // scale lives on parent.
            model.SetActive(false);
            model.transform.localRotation = Quaternion.Euler( new Vector3( 0, -180, 0 ) );
            model.transform.localPosition = Vector3.zero;
            model.transform.localScale = Vector3.one;
            model.SetActive( true );
            // Applies the lighting config named by type, falling back to the default config for
            // unknown types.
            lightCollection.ApplyConfig(type, model);
            // The rename is what lets FindModel, DelModel and ChangeShowModel find the model; with
            // an empty name the model keeps its own name.
            if( ! string.IsNullOrEmpty( name ) )
            {
                model.name = name;
            }
            // Showing the same object again does not add it to the list a second time.
            if (!ModelGameObject.Contains(model))
            {
                ModelGameObject.Add(model);
            }

        }



        /// <summary>
        /// 不能在ScrollView中使用
        /// </summary>
        /// <param name="model"></param>
        /// <param name="name"></param>
        /// <param name="adjust">scale的设置</param>
        public void ShowModel( GameObject model, string name, bool adjust = false, float base_height = 2 )
        {
            // After Release the passed model is not shown; only objects still in ModelGameObject
            // are destroyed, and Release empties that list when a holder existed.
            if (have_release)
            {
                for(int i = 0; i < ModelGameObject.Count; i++)
                {
                    Object.Destroy(ModelGameObject[i]);
                }
                return;
            }

            // Only the latest deferred call is kept; an earlier deferred model is overwritten, not
            // shown.
            if (!have_enable)
            {
                add_model = model;
                model_name = name;
                model_adjust = adjust;
                model_base_height = base_height;
                return;
            }

            if (is_first_create)
            {
                TrueCreate();
                is_first_create = false;
            }
            TureShowModel(model, name, adjust, base_height);
            // Clears the deferred model so OnEnable does not show it again.
            add_model = null;
            model_name = null;
        }

        /// <summary>
        /// Destroys every child of parent, including objects never added through ShowModel.
        /// Object.Destroy is deferred to the end of the frame, and the loop runs from the last
        /// child to the first; the name-keyed scale and layer entries remain.
        /// </summary>
        public void DelModels()
        {
            if (parent != null)
            {
                for (int i = parent.childCount - 1; i >= 0; i--)
                {
                    Transform tmp = parent.GetChild(i);
                    if (tmp != null)
                    {
                        ModelGameObject.Remove(tmp.gameObject);
                        Object.Destroy(tmp.gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Works on the camera's own children rather than on parent.
        /// </summary>
        public void DelModelsZPADD()
        {
            if (m_renderCamera != null)
            {
                for (int i = m_renderCamera.transform.childCount - 1; i >= 0; i--)
                {
                    Transform tmp = m_renderCamera.transform.GetChild(i);
                    if (tmp != null)
                    {
                        // ZPADD需要立即执行卸载模型操作
                        Object.DestroyImmediate(tmp.gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when a child of parent with that name was found and queued for
        /// destruction.
        /// </summary>
        public bool DelModel(string name)
        {
            Transform tmp = FindModel(name);
            if (tmp != null)
            {
                ModelGameObject.Remove(tmp.gameObject);
                Object.Destroy(tmp.gameObject);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Transform.Find searches by name or path below parent; it returns null for an empty name
        /// or before TrueCreate has set parent.
        /// </summary>
        public Transform FindModel(string name)
        {
            if (string.IsNullOrEmpty(name) || parent == null)
            {
                return null;
            }
            return parent.Find(name);
        }

        // NGUI相关的初始化工作
        private void TrueCreate()
        {
            // If the pool gives no object, creation stops here and camera, parent and texture all
            // stay unset.
            var tmpID = RenderCamerHolder.GetRenderCamera();
            var obj = GameObjectPool.Singleton().Get(tmpID, null);
            if (obj == null)
                return;
            s_renderCamerHolder = obj.transform;
            lightCollection = obj.GetComponent<RenderTextureQuality>();
            s_renderCamerHolder.transform.localPosition = Vector3.zero;
            s_renderCamerHolder.transform.localRotation = Quaternion.identity;
            ResidentObjectManager.Singleton().ResidentObject(s_renderCamerHolder.gameObject);
            // The holder must have a child named camera with a Camera component.
            Camera rendercamera = s_renderCamerHolder.Find("camera").GetComponent<Camera>();
            // Layer 1 is only the starting layer; SetCameraLayer later moves the camera to
            // s_layer_start.
            rendercamera.gameObject.layer = 1;
            rendercamera.cullingMask = 1 << 1;
            rendercamera.fieldOfView = camera_fieldOfView;
            rendercamera.farClipPlane = camera_farClipPlane;
            // The size is truncated to whole pixels, and the format, depth, filter and wrap come
            // from SetRenderTextureParam.
            RenderTexture invent = new RenderTexture((int)size.x, (int)size.y, render_depthbuffer, (RenderTextureFormat)render_rendertextureformat);
            invent.antiAliasing = render_antiAliasing;
            invent.filterMode = (FilterMode)render_filtermodel;
            invent.wrapMode = (TextureWrapMode)render_wrapmode;
            // A pooled holder can still carry an earlier texture, so it is detached, released and
            // destroyed before the new one is assigned.
            if (rendercamera.targetTexture != null)
            {
                RenderTexture old = rendercamera.targetTexture;
                rendercamera.targetTexture = null;
                old.Release();
                Object.Destroy(old);
            }

            rendercamera.targetTexture = invent;
            if (rendercamera.targetTexture == null)
            {
                Debug.LogError("Camera targetTexture is Null");
            }
            // UItexture
            m_uiTexture = tex_owner.GetComponent<UITexture>();
            int width = m_uiTexture.width;
            int height = m_uiTexture.height;
            Transform ins = null;
            // Models are parented under the holder child named by type; if there is none, parent
            // stays null.
            ins = s_renderCamerHolder.Find(type);
            m_uiTexture.mainTexture = invent;
            parent = ins;
            // Registers the holder in the shared camera list once and refreshes the shared lights.
            if (!RenderCamerHolder.m_camera.Contains(s_renderCamerHolder.gameObject))
            {
                RenderCamerHolder.m_camera.Add(s_renderCamerHolder.gameObject);
            }
            RenderCamerHolder.SetLight();
            m_uiTexture.uvRect = new Rect(uvRate / 2, 0, 1 - uvRate, 1);
            m_renderCamera = rendercamera;
            destory_renderCamerHolder = s_renderCamerHolder;
            UIEventListener listener = UIEventListener.Get( tex_owner );
            // Each pixel of horizontal drag turns the current model by -0.3 degrees about its
            // parent's Y axis, so a 100-pixel drag turns it by -30 degrees.
            listener.onDrag += (GameObject go, Vector2 delta) => {
                Transform model_trans = FindModel(now_name);
                if (model_trans != null)
                {
                    model_trans.localRotation = Quaternion.Euler(0, -0.3f * delta.x, 0) * model_trans.localRotation;
                }
            };
            listener.onClick += (GameObject go) =>
            {
                if (onClick.ContainsKey(key))
                {
                    onClick[key]();
                }
            };

            // Layer claim: the shared counter is increased and the candidate is s_layer_start plus
            // the counter; any listed layer at or above the candidate pushes it one past that
            // layer. With start 20, counter 2 and layers [22, 23], the candidate goes 22, 23, 24.
            RenderCamerHolder.now_layer += 1;
            now_layer = s_layer_start + RenderCamerHolder.now_layer;
            for (int i = 0; i < RenderCamerHolder.layers.Count; ++i)
            {
                if (RenderCamerHolder.layers[i] >= now_layer)
                {
                    now_layer = RenderCamerHolder.layers[i] + 1;
                }
            }
            RenderCamerHolder.layers.Add(now_layer);
        }

        // 设置rendertexture渲染参数
        public void SetRenderTextureParam(int antiAliasing, int rendertextureformat, int depthbuffer, int wrapmode, int filtermodel)
        {
            // These values are read only by TrueCreate, so they must be set before the first model
            // is shown.
            render_antiAliasing = antiAliasing;
            render_rendertextureformat = rendertextureformat;
            render_depthbuffer = depthbuffer;
            render_wrapmode = wrapmode;
            render_filtermodel = filtermodel;
        }

        // 设置RenderTexture的相机参数
        public void SetCameraParam(int fieldOfView, int farClipPlane, int layer_start, int offset)
        {
            // layer_start and offset drive SetCameraLayer, while the field of view and far clip
            // plane are read once in TrueCreate.
            camera_fieldOfView = fieldOfView;
            camera_farClipPlane = farClipPlane;
            s_layer_start = layer_start;
            s_camera_offset = offset;
        }

        /// <summary>
        /// A second call on the same owner keeps the existing component and its state and only
        /// overwrites the stored settings, which take effect only if TrueCreate has not run yet.
        /// </summary>
        public static RenderTextureCreator create(GameObject owner, string type, Vector2 size, float texScale = 1, int antiAl = 0, float uvRate = 0)
        {
            if (owner == null)
            {
                return null;
            }
            RenderTextureCreator instance = owner.GetComponent<RenderTextureCreator>();
            if (instance == null)
            {
                instance = owner.AddComponent<RenderTextureCreator>();
            }
            instance.tex_owner = owner;
            instance.type = type;
            instance.size = size;
            instance.texScale = texScale;
            instance.antiAl = antiAl;
            instance.uvRate = uvRate;
            return instance;
        }

        public void SetOnClick(string eventName, System.Action del)
        {
            // A later call with the same event name replaces the earlier handler.
            onClick[eventName] = del;
        }

        void OnEnable()
        {
            // The deferred model is shown only if both the model and name were stored; a deferred
            // call with a null name never creates the texture.
            if (add_model != null && model_name != null && is_first_create)
            {
                TrueCreate();
                TureShowModel(add_model, model_name, model_adjust, model_base_height);
                is_first_create = false;
            }

            have_enable = true;
            // On re-enable the holder is shown again and put back into the shared light list.
            if (destory_renderCamerHolder != null)
            {
                destory_renderCamerHolder.gameObject.SetActive(true);
                if (!RenderCamerHolder.m_camera.Contains(destory_renderCamerHolder.gameObject))
                {
                    RenderCamerHolder.m_camera.Add(destory_renderCamerHolder.gameObject);
                }
                RenderCamerHolder.SetLight();
            }
            
        }

        void OnDisable()
        {
            // Hides the holder and takes it out of the shared light list, so lights are refreshed
            // without it.
            if (destory_renderCamerHolder != null)
            {
                destory_renderCamerHolder.gameObject.SetActive(false);
                if (RenderCamerHolder.m_camera.Contains(destory_renderCamerHolder.gameObject))
                {
                    RenderCamerHolder.m_camera.Remove(destory_renderCamerHolder.gameObject);
                }
                RenderCamerHolder.SetLight();
            }
        }

        public void ReSetLayer(int layer)
        {
            for(int i = 0; i < ModelGameObject.Count; ++i)
            {
                // Entries whose objects were destroyed compare equal to null in Unity and are
                // skipped.
                if (ModelGameObject[i] != null)
                {
                    NGUITools.SetLayer(ModelGameObject[i], layer);
                }
            }
        }

        public void Release()
        {
            // Runs only once; OnDestroy and further calls return here.
            if (have_release)
            {
                return;
            }
            have_release = true;
            if (destory_renderCamerHolder != null)
            {
                // The layer counter and layer list are given back only when TrueCreate had
                // produced a holder.
                RenderCamerHolder.now_layer -= 1;
                RenderCamerHolder.layers.Remove(now_layer);
            }
            if (lightCollection != null)
            {
                lightCollection.Release();
            }
            if (destory_renderCamerHolder != null)
            {
                s_renderscale = new Dictionary<string, float>();
                s_renderDict = new Dictionary<string, int>();
                ModelGameObject = new List<GameObject>();
            }
            // The texture is detached before it is released and destroyed, and the holder then
            // goes back to the pool.
            if (m_renderCamera != null && m_renderCamera.targetTexture != null)
            {
                RenderTexture inst = m_renderCamera.targetTexture;
                m_renderCamera.targetTexture = null;
                inst.Release();
                Object.Destroy(inst);
            }
            if (destory_renderCamerHolder != null && GameObjectPool.Singleton() != null)
            {
                GameObjectPool.Singleton().Release( destory_renderCamerHolder.gameObject);
            }
            destory_renderCamerHolder = null;
        }

        /// <summary>
        /// Destroying the component releases its layer, texture and holder.
        /// </summary>
        private void OnDestroy()
        {
            Release();
        }
    }
}
