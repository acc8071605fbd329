/*
 * Exposes Unity GameObject and Transform operations to Lua through integer handles. Each static
 * method resolves a handle to a GameObject, Transform or component through the LuaObjectPool
 * singleton, makes the Unity call, and registers any new or found object back in the pool, so the
 * caller gets a handle rather than a reference. Besides the pool, the only shared state is the
 * static type table: component types cross the boundary as indices into s_ComponentTypes, so both
 * sides must agree on positions. Where a method checks for a missing object, it returns
 * ToLuaAccelerator.NULL or zeroed out parameters.
 */
using UnityEngine;
using System;
using CALNORIX;
namespace WelveZo
{
	/// <summary>
	/// All members are static, and the class holds no instance state; the Lua side sees only
	/// integer handles and plain values.
	/// </summary>
	public class GameObjectToLua
	{
		/// <summary>
		/// Creates an empty GameObject at the scene root and registers it with no owner, returning
		/// its pool handle.
		/// </summary>
		public static int New(){
			GameObject obj = new GameObject();
			int handle = LuaObjectPool.singleton ().NewGameObject (obj, ToLuaAccelerator.NULL);
			return handle;
		}

		public static string GetName(int handle){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			return obj.name;
		}


		public static void SetName(int handle, string name){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			obj.name = name;
		}

		public static int NewWithNameParent(string name, int parent){
			GameObject obj = new GameObject(name);
			// The pool records parent as owner even when it is NULL; only a non-NULL parent also
			// changes the Unity hierarchy.
			int handle = LuaObjectPool.singleton().NewGameObject(obj, parent);

			if (parent != ToLuaAccelerator.NULL){
				Transform parentTransform = LuaObjectPool.singleton().GetTransform(parent);
				Transform objTransform = obj.transform;
				// Assigning Transform.parent keeps the world pose, so the three resets below are
				// what place the object on the parent's origin with no rotation and unit scale;
				// e.g. a parent at world (5,0,0) leaves the child at world (5,0,0).
				objTransform.parent = parentTransform;
				objTransform.localPosition = Vector3.zero;
				objTransform.localRotation = Quaternion.identity;
				objTransform.localScale = Vector3.one;
			}
			return handle;
		}

		public static int Instantiate(int handle){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			int resultHandle = ToLuaAccelerator.NULL;
			// An unknown handle yields ToLuaAccelerator.NULL instead of an exception.
			if (obj != null){
				GameObject insObj = GameObject.Instantiate(obj);
				// Unity names a clone after its source with a "(Clone)" suffix; copying the source
				// name back keeps names stable for later lookups by name such as Find.
				insObj.name = obj.name;
				resultHandle = LuaObjectPool.singleton().NewGameObject(insObj, ToLuaAccelerator.NULL);
			}
			return resultHandle;
		}


		public static int InstantiateByParent(int handle, int parent){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);

			int resultHandle = ToLuaAccelerator.NULL;

			if (obj != null){
				GameObject insObj = GameObject.Instantiate(obj);
				// The clone is registered with parent as its owner before it is moved under the
				// parent's transform.
				resultHandle = LuaObjectPool.singleton().NewGameObject(insObj, parent);
				Transform parentTransform = LuaObjectPool.singleton().GetTransform(parent);
				Transform objTransform = insObj.transform;
				insObj.name = obj.name;
				objTransform.parent = parentTransform;

				// Reset after reparenting for the same reason as in NewWithNameParent, so the
				// clone sits exactly on the parent's origin.
				objTransform.localPosition = Vector3.zero;
				objTransform.localRotation = Quaternion.identity;
				objTransform.localScale = Vector3.one;
			}
			return resultHandle;
		}

		/// <summary>
		/// Restores the identity local pose relative to the current parent: zero position, no
		/// rotation, unit scale.
		/// </summary>
		public static void Reset(int handle){
			Transform objTransform = LuaObjectPool.singleton().GetTransform(handle);
			objTransform.localPosition = Vector3.zero;
			objTransform.localRotation = Quaternion.identity;
			objTransform.localScale = Vector3.one;
		}


		/// <summary>
		/// Places a clone of handle beside brother with the same parent and the same local
		/// position, rotation and scale, so the two overlap exactly; the clone is registered with
		/// no owner in the pool.
		/// </summary>
		public static int InstantiateByBrother(int handle, int brother){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			GameObject insObj = GameObject.Instantiate(obj);
			int resultHandle = LuaObjectPool.singleton().NewGameObject(insObj, ToLuaAccelerator.NULL);
			Transform brotherTransform = LuaObjectPool.singleton().GetTransform(brother);
			Transform objTransform = insObj.transform;
			insObj.name = obj.name;
			// The parent is assigned before the local values are copied, because those values only
			// give the same pose once both objects share a parent.
			objTransform.parent = brotherTransform.parent;
			objTransform.localPosition = brotherTransform.localPosition;
			objTransform.localRotation = brotherTransform.localRotation;
			objTransform.localScale = brotherTransform.localScale;
			return resultHandle;
		}

		/// <summary>
		/// Keeps the Unity hierarchy and the pool's parent record in step; a NULL parent moves the
		/// object to the scene root while keeping its world pose.
		/// </summary>
		public static void SetParent(int handle, int parent){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			Transform parentTransform = null;
			if (parent != ToLuaAccelerator.NULL){
				parentTransform = LuaObjectPool.singleton().GetTransform(parent);
			}
			if (obj != null){
				Transform objTransform = obj.transform;
				objTransform.parent = parentTransform;
				// The pool is updated only when the object exists, and only after the transform
				// has moved.
				LuaObjectPool.singleton().SetParent(handle, parent);
			}
		}

		/// <summary>
		/// Copies the parent object's layer onto handle and its active descendants, then resets the
		/// local pose. The list from GetComponentsInChildren includes the object's own transform
		/// and skips inactive descendants.
		/// </summary>
		public static void ChangeLayer(int handle, int parent)
		{
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			Transform parentTransform = null;
			if (parent != ToLuaAccelerator.NULL)
			{
				parentTransform = LuaObjectPool.singleton().GetTransform(parent);
			}

			Transform[] collection = obj.GetComponentsInChildren<Transform>();
			// The null check sits in the loop condition, so with a NULL parent no layer changes,
			// but the pose reset below still runs.
			for (int i = 0; parentTransform != null && i < collection.Length; i++)
			{
                collection[i].gameObject.layer = parentTransform.gameObject.layer;
			}

			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		/// <summary>
		/// Moves the object under brother's parent while keeping its world pose; a NULL brother
		/// sends it to the scene root. Only the Unity hierarchy changes here, and the pool's parent
		/// record is left as it was.
		/// </summary>
		public static void SetBrother(int handle, int brother){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			Transform parentTransform = null;
			if (brother != ToLuaAccelerator.NULL){
				parentTransform = LuaObjectPool.singleton().GetTransform(brother);
			}
			Transform objTransform = obj.transform;
			objTransform.parent = parentTransform != null ? parentTransform.parent : null;
		}

		public static int Find(int handle, string childStr){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			if (obj == null){
				return ToLuaAccelerator.NULL;
			}
			// Transform.Find searches children by name and accepts a slash-separated path, e.g.
			// "Panel/Button" finds Button under the child Panel.
			Transform childTransform = obj.transform.Find(childStr);
			if (childTransform == null){
				return ToLuaAccelerator.NULL;
			}
			// The found child is looked up or registered with handle as its owner.
			int objHandle = LuaObjectPool.singleton().GetGameObjectHandle(childTransform.gameObject, handle);
			return objHandle;
		}

		/// <summary>
		/// GameObject.Destroy takes effect at the end of the frame, but the pool entry is removed
		/// now, so the handle is invalid as soon as this returns; the pool's success flag comes
		/// back as an int.
		/// </summary>
		public static int Destroy(int handle){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			if (obj != null){
				GameObject.Destroy(obj);
			}
			bool result = LuaObjectPool.singleton().DestroyGameObject(handle);
			return ToLuaAccelerator.boolToInt(result);
		}

		/// <summary>
		/// Releases the handle from the pool without destroying the Unity object, which stays in
		/// the scene.
		/// </summary>
		public static int DestroyObjHandle(int handle){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			bool result = LuaObjectPool.singleton().DestroyGameObject(handle);
			return ToLuaAccelerator.boolToInt(result);
		}

		public static void SetLocalPosition(int handle, Vector3 pos){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			// An unknown handle leaves everything unchanged.
			if (trans != null){
				trans.localPosition = pos;
			}
		}

		public static void SetLocalScale(int handle, Vector3 scale){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			trans.localScale = scale;
		}

		public static Vector3 GetLocalScale(int handle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			return trans.localScale;
		}


		/// <summary>
		/// rotation holds Euler angles in degrees; Quaternion.Euler applies them around Z, then X,
		/// then Y.
		/// </summary>
		public static void SetLocalRotation(int handle, Vector3 rotation){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			trans.localRotation = Quaternion.Euler(rotation);
		}

		/// <summary>
		/// Out parameters let the Lua side receive three floats instead of a Vector3; a missing
		/// transform yields (0,0,0).
		/// </summary>
		public static void GetLocalPosition(int handle, out float x, out float y, out float z){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			if (trans != null){
				Vector3 pos = trans.localPosition;
				x = pos.x;
				y = pos.y;
				z = pos.z;
			}
			else{
				x = 0;
				y = 0;
				z = 0;
			}
		}

		public static void SetPosition(int handle, Vector3 pos){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			trans.position = pos;
		}
		/// <summary>
		/// Same as GetLocalPosition, but in world space.
		/// </summary>
		public static void GetPosition(int handle, out float x, out float y, out float z){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			if (trans != null){
				Vector3 pos = trans.position;
				x = pos.x;
				y = pos.y;
				z = pos.z;
			}
			else{
				x = 0;
				y = 0;
				z = 0;
			}
		}

		public static void SetLocalEulerAngles(int handle, Vector3 angle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			trans.localEulerAngles = angle;
		}

		public static void SetLocalEulerAnglesByQuaternion(int handle, float angle_y, float coefficient){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			// Left-multiplying applies the extra yaw after the existing rotation, around the
			// parent's Y axis rather than the object's own. Example: angle_y 30 with coefficient 1
			// turns the object by -30 degrees around the parent's up axis, while coefficient 0
			// leaves it unchanged.
			trans.localRotation = Quaternion.Euler(0, -coefficient * angle_y, 0) * trans.localRotation;
		}

		public static Vector3 GetLocalEulerAngles(int handle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			// Unity reports localEulerAngles normalised to 0–360, so an angle set as -30 reads
			// back as 330.
			Vector3 angle = trans.localEulerAngles;
			return angle;
		}

		public static Vector3 GetForward(int handle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			return trans.forward;
		}

		public static void SetForward(int handle, Vector3 forward){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			if (trans != null){
				// Rotates the transform so its local Z axis points along forward.
				trans.forward = forward;
			}
		}


		/// <summary>
		/// Rotates the transform so its local Y axis points along up.
		/// </summary>
		public static void SetUp(int handle, Vector3 up){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			trans.up = up;
		}


		/// <summary>
		/// Direction conversions use rotation only; position and scale are ignored.
		/// </summary>
		public static Vector3 InverseTransformDirection(int handle, Vector3 dir){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			return trans.InverseTransformDirection(dir);
		}

		public static Vector3 TransformDirection(int handle, Vector3 dir){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			return trans.TransformDirection(dir);
		}

		/// <summary>
		/// Point conversions apply position, rotation and scale; e.g. with scale 2, position
		/// (1,0,0), no rotation and no parent, local (1,0,0) maps to world (3,0,0).
		/// </summary>
		public static Vector3 TransformPoint(int handle, Vector3 pos){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			return trans.TransformPoint(pos);
		}

		public static Vector3 InverseTransformPoint(int handle, Vector3 dir){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			return trans.InverseTransformPoint(dir);
		}

		/// <summary>
		/// Lua names component types by their position in this array, so inserting or reordering
		/// entries changes what existing ids mean, while appending keeps them valid. UIGrid appears
		/// twice, so both of its positions resolve to the same type.
		/// </summary>
		static Type[] s_ComponentTypes = {
			typeof(UIPanel),//UIPanel_ClassName
			typeof(UISprite),//UISprite_ClassName
			typeof(UILabel),//UILabel_ClassName
			typeof(UIGrid),//UIGrid_ClassName
			typeof(UIInput),//UIInput_ClassName
			typeof(UITexture),//UITexture_ClassName
			typeof(UIScrollView),//UIScrollView_ClassName
			typeof(UIToggle),//UIToggle_ClassName
			typeof(Localization),//Localization_ClassName
			typeof(UIGrid),//UIGrid_ClassName
			typeof(WrapGrid),//WrapGrid_ClassName
			typeof(LuaViewBehaviour),//LuaViewBehaviour_ClassName
			typeof(LuaUIEventFuncs),//LuaUIEventFuncs_ClassName
			typeof(BoxCollider),//BoxCollider_ClassName
			typeof(UICenterOnChild),//UICenterOnChild_ClassName
			typeof(SpringPanel),//SpringPanel_ClassName
			typeof(UIDragScrollView),//UIDragScrollView_ClassName
			typeof(TweenAlpha),//TweenAlpha_ClassName
			typeof(TweenPosition),//TweenPosition_ClassName
			typeof(UISlider),//UISlider_ClassName
			typeof(UnityEngine.AI.NavMeshAgent),//NavMeshAgent_ClassName
			typeof(UnityEngine.Animator),//Animator_ClassName
			typeof(RoleCombine),//RoleCombine_ClassName
			typeof(DataHolder),//DataHolder_ClassName
			typeof(ActorObject),//ActorObject_ClassName
			typeof(NGUIFollowTarget),//NGUIFollowTarget_ClassName
			typeof(MaterialProperty),//MaterialProperty_ClassName
			typeof(SkinnedMeshRenderer),//SkinnedMeshRenderer_ClassName
			typeof(MeshRenderer),//MeshRenderer_ClassName
			typeof(UIEffectTool),//UIEffectTool_ClassName
			typeof(IconRender),//IconRender_ClassName
			typeof(Renderer),//Renderer_ClassName
			typeof(TransformByTarget),//TransformByTarget_ClassName
			typeof(TweenRotation),//TweenRotation_ClassName
			typeof(RenderTextureCreator),//RenderTextureCreator_ClassName
			typeof(UITable),//UITable_ClassName
			typeof(TweenScale),//TweenScale_ClassName
			typeof(SpriteAnimTool),
			typeof(UIEffectPanel),//UIEffectPanel_ClassName
			typeof(Nirvana.EffectControl), //EffectControl_ClassName
            typeof(UIEmotionLabel),//UIEmotionLabel_ClassName
            typeof(WidgetsClean),
            typeof(CutsceneHandle),//CutsceneHandle_ClassName
			typeof(CinemaDirector.Cutscene), //Cutscene_ClassName
            typeof(UIDownUpView),//UIDownUpView_ClassName
            typeof(UIWidget), //UIWidget_ClassName
            typeof(CurverMove),//CurverMove_ClassName
			typeof(Nirvana.AudioRecorder), //AudioRecorder_ClassName
			typeof(Nirvana.UINameBind), //UINameBind_ClassName
            typeof(SelectImage),//SelectImage_ClassName
			typeof(Skybox), //Skybox_ClassName
			typeof(Camera), //Camera_ClassName
            typeof(TransformLocker),// TransformLocker_ClassName
            typeof(EffectAttacher),// EffectAttacher_ClassName
            typeof(DoTweenPosition),//DoTweenPosition_ClassName
			typeof(DoTweenAlpha),//DoTweenAlpha_ClassName
			typeof(DoTweenRotate),//DoTweenRotate_ClassName
			typeof(CALNORIX.TerrainNavData),// TerrainNavData_ClassName
			typeof(Crystal.RendererMaterialPropertyBlock),// RendererMaterialPropertyBlock_ClassName
			typeof(CameraRTCapture) //CameraRTCapture_ClassName
		};

		static Vector3 v = new Vector3(1.2f, 1.5f, 2.6f);

		/// <summary>
		/// There is no range check here: an id outside the table throws IndexOutOfRangeException,
		/// as do the direct s_ComponentTypes lookups below.
		/// </summary>
		static Type getType(int typeIndex){
			return s_ComponentTypes[typeIndex];
		}

		/// <summary>
		/// Adds a new component even if one of that type already exists, and registers it with
		/// handle as owner; GetAndAddComponent reuses an existing one instead.
		/// </summary>
		public static int AddComponnent(int handle, int comTypeId){
			Type type = getType(comTypeId);
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			Component component = obj.AddComponent(type);
			int componentHandle = LuaObjectPool.singleton().AddComponent(handle, component);
			return componentHandle;
		}

		/// <summary>
		/// Wraps TryGetComponent and, on a miss, logs an error naming the type and the object; the
		/// NULL handle is still returned.
		/// </summary>
		public static int GetComponent(int handle, int comTypeId){
			int componentHandle = GameObjectToLua.TryGetComponent(handle, comTypeId);
			if (componentHandle == ToLuaAccelerator.NULL){
				GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
				ToLuaAccelerator.LogError("GameObjectToLua::GetComponent error!there are no com Type=" + s_ComponentTypes[comTypeId] + " in obj=" + (obj != null ? obj.name : "null"));
			}
			return componentHandle;
		}

		/// <summary>
		/// Same as AddComponnent, but the Type is given directly, so it is not limited to the
		/// table.
		/// </summary>
		public static int AddComponnentByType(int handle, Type type){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			Component component = obj.AddComponent(type);
			int componentHandle = LuaObjectPool.singleton().AddComponent(handle, component);
			return componentHandle;
		}

		public static int GetComponentByName(int handle, string comName){
			int componentHandle = GameObjectToLua.TryGetComponentByName(handle, comName);
			if (componentHandle == ToLuaAccelerator.NULL){
				GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
				ToLuaAccelerator.LogError("GameObjectToLua::GetComponentByName error!there are no com Type=" + comName + " in obj=" + obj.name);
			}
			return componentHandle;
		}


		public static int TryGetComponentByName(int handle, string comName){
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			// Unity's GetComponent(string) matches by type name; the pool lookup then uses the
			// found component's runtime type, so a subclass is looked up under its own type.
			Component component = obj.GetComponent(comName);
			if (component == null){
				return ToLuaAccelerator.NULL;
			}
			int componentHandle = LuaObjectPool.singleton().GetComponent(handle, component.GetType());
			return componentHandle;
		}

		/// <summary>
		/// Searches the object and its active descendants and returns a handle to the GameObject
		/// carrying the first match, registered without an owner.
		/// </summary>
		public static int FindChildByComponent(int handle, int comTypeId){
			Type type = s_ComponentTypes[comTypeId];
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			Component component = obj.GetComponentInChildren(type);
			if (component == null){
				return ToLuaAccelerator.NULL;
			}
			int objHandle = LuaObjectPool.singleton().GetGameObjectHandle(component.gameObject, ToLuaAccelerator.NULL);
			return objHandle;
		}

		/// <summary>
		/// Confirms the Unity component exists before asking the pool, so the pool is queried only
		/// for components really present; a missing object or component gives NULL.
		/// </summary>
		public static int TryGetComponent(int handle, int comTypeId){
			Type type = s_ComponentTypes[comTypeId];
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			if (obj == null){
				return ToLuaAccelerator.NULL;
			}
			Component component = obj.GetComponent(type);
			if (component == null){
				return ToLuaAccelerator.NULL;
			}
			int componentHandle = LuaObjectPool.singleton().GetComponent(handle, type);
			return componentHandle;
		}

		/// <summary>
		/// Returns a handle to an existing component of the type, adding and registering one first
		/// when absent, so repeated calls do not stack duplicates.
		/// </summary>
		public static int GetAndAddComponent(int handle, int comTypeId){
			int componentHandle = 0;
			Type type = s_ComponentTypes[comTypeId];
			GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
			Component component = obj.GetComponent(type);
			if (component == null){
				component = obj.AddComponent(type);
				componentHandle = LuaObjectPool.singleton().AddComponent(handle, component);
			}
			else{
				componentHandle = LuaObjectPool.singleton().GetComponent(handle, type);
			}
			return componentHandle;
		}

		public static void DetachChildren(int handle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			// Unity moves every child to the scene root; their pool entries are not changed here.
			trans.DetachChildren ();
		}

		public static void CleanChildren(int handle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			if (trans != null){
				// GameObject.Destroy is deferred until the end of the frame, so childCount does
				// not shrink during the loop and index i reaches every child.
				for (int i = 0; i != trans.childCount; i++){
					GameObject.Destroy(trans.GetChild(i).gameObject);
				}
			}
		}

		public static int GetChildCount(int handle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			return trans.childCount;
		}

		public static void RemoveAllChild(int handle){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			if (trans != null){
				// Same effect as CleanChildren; here the child count is read once before the loop.
				int length = trans.childCount;
				for (int i = 0; i < length; i++){
					GameObject.Destroy(trans.GetChild(i).gameObject);
				}
			}
		}


		/// <summary>
		/// Reads the size of the first BoxCollider on the object or an active descendant, in
		/// collider-local units and without the Z extent; both outputs are zero when none is found.
		/// </summary>
		public static void GetBoxSize(int handle, out float x, out float y){
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			BoxCollider[] boxColliders = trans.GetComponentsInChildren<BoxCollider>();
			if (boxColliders.Length > 0){
				x = boxColliders[0].size.x;
				y = boxColliders[0].size.y;
			}
			else{
				x = 0;
				y = 0;
			}
		}

		/// <summary>
		/// Returns the highest UIPanel depth on the object and its ancestors, but never less than
		/// 1. Example: panels at depths 0 and 3 give 3, while only a panel at -2, or no panel at
		/// all, gives 1.
		/// </summary>
		public static int GetPanelInParent(int handle){
			int max = 1;
			Transform trans = LuaObjectPool.singleton().GetTransform(handle);
			UIPanel[] panels = trans.GetComponentsInParent<UIPanel>();
			for (int i = 0; i < panels.Length; i++){
				if (panels[i].depth > max){
					max = panels[i].depth;
				}
			}
			return max;
		}

        /// <summary>
        /// Each found component is registered with the root handle as owner, not with the child
        /// that carries it; an empty result returns null rather than an empty array.
        /// </summary>
        public static int[] GetComponentInChildren(int handle, int comTypeId, int includeInactive)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
            Type comType = getType(comTypeId);
            bool isIncludeInactive = ToLuaAccelerator.intToBool(includeInactive);
            Component[] components = obj.GetComponentsInChildren(comType, isIncludeInactive);
            if (components == null || components.Length == 0)
            {
                return null;
            }
            else {
                int [] comHandles = new int[components.Length];
                for (int i = 0; i != components.Length; ++i){
                    comHandles[i] = LuaObjectPool.singleton().AddComponent(handle, components[i]);
                }
                return comHandles;
            }
        }

        public static int[] GetComponentInChildren(int handle, int comTypeId)
        {
            // Defaults to components on active objects only.
            return GetComponentInChildren(handle, comTypeId, ToLuaAccelerator.boolToInt(false));
        }

        /// <summary>
        /// Transform.GetChild throws for an index outside 0..childCount-1; a missing transform
        /// gives 0. The child is registered with handle as its owner.
        /// </summary>
        public static int GetChild(int handle, int index)
        {
            Transform trans = LuaObjectPool.singleton().GetTransform(handle);
            Transform child = null;
            if (trans != null)
            {
                child = trans.GetChild(index);
            }
            int childHandle = 0;
            if (child != null)
            {
                childHandle = LuaObjectPool.singleton().GetGameObjectHandle(child.gameObject, handle);
            }
            return childHandle;
        }

        public static void SetActive(int handle, int active)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
            if (obj != null)
            {
                obj.SetActive(ToLuaAccelerator.intToBool(active));
            }
        }

        /// <summary>
        /// Reports activeSelf, the object's own flag, so an object under an inactive parent still
        /// reads as active.
        /// </summary>
        public static int GetActive(int handle)
        {
            GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
            if (obj != null)
            {
                return ToLuaAccelerator.boolToInt(obj.activeSelf);
            }
            return ToLuaAccelerator.boolToInt(false);
        }


        /// <summary>
        /// Gives C# callers the raw GameObject behind a handle.
        /// </summary>
        public static GameObject GetGameObject(int handle)
        {
            return LuaObjectPool.singleton().GetGameObject(handle);
        }

		public static void DontDestroyOnLoad(int handle)
		{
			GameObject gameObj = LuaObjectPool.singleton().GetGameObject(handle);
			// Hands the object to the ResidentObjectManager singleton.
			MonoSingleton<ResidentObjectManager>.Singleton().ResidentObject(gameObj);
		}

		/// <summary>
		/// Returns the fixed static vector v, (1.2, 1.5, 2.6), without reading any transform.
		/// </summary>
		public static Vector3 GetVector3LocalPosition()
		{
			return v;
		}

		public static void GetInt3LocalPosition(out float x, out float y, out float z)
		{
			x = v.x;
			y = v.y;
			z = v.z;
		}

		public static void setVector3LocalPosition(Vector3 x)
		{
			
		}

		public static void setInt3LocalPosition(float x , float y, float z)
		{

		}

		/// <summary>
		/// Like FindChildByComponent, but returns every match, one handle per matching component's
		/// GameObject, so an object carrying two matching components gets two entries.
		/// </summary>
		public static int[] FindChildsByComponent(int handle, int comTypeId, int includeInactive)
        {
            Type type = s_ComponentTypes[comTypeId];
            GameObject obj = LuaObjectPool.singleton().GetGameObject(handle);
            bool isIncludeInactive = ToLuaAccelerator.intToBool(includeInactive);
            Component[] components = obj.GetComponentsInChildren(type, isIncludeInactive);
            if (components == null || components.Length == 0)
            {
                return null;
            }
            else
            {
                int[] objHandles = new int[components.Length];
                for (int i = 0; i != components.Length; ++i)
                {
                    objHandles[i] = LuaObjectPool.singleton().GetGameObjectHandle(components[i].gameObject, ToLuaAccelerator.NULL);
                }
                return objHandles;
            }
        }

        /// <summary>
        /// Takes GameObject references directly; a null array is ignored, null entries are skipped,
        /// and the int flag is converted once for the whole batch.
        /// </summary>
        public static void SetGameObjectsActive(GameObject[] objs, int active)
        {
           
            if (objs != null)
            {
                bool isActive = ToLuaAccelerator.intToBool(active);
                foreach (GameObject obj in objs)
                {
                    if (null != obj)
                    {
                        obj.SetActive(isActive);
                    }
                }
            }
        }
	}
}
