/*
 * Manages named slots on a character into which other objects are combined. An Attach slot parents
 * the object under its root with a zeroed local transform; a Skinned slot parents the object under
 * this component and rebinds its SkinnedMeshRenderer to the slot's skeleton by bone name, keeping
 * the original bones so they can be restored. Both operations return what the slot held before,
 * and passing null empties the slot. Transfer moves another RoleCombine's contents here, and Clear
 * empties every slot.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色合并组件
/// </summary>
public class RoleCombine : MonoBehaviour
{
    /// <summary>
    /// Selects whether a slot is filled through Attach or through CombineSkinnedMesh.
    /// </summary>
    public enum CombeineType
    {
        Attach,
        Skinned,
    }

    [System.Serializable]
    public class CombineData
    {
        [SerializeField]
        public string key;
        [SerializeField]
        public GameObject root;
        [SerializeField]
        public GameObject root2;
        [SerializeField]
        public CombeineType type;
        [HideInInspector]
        public GameObject combineObj;
        /// <summary>
        /// Skeleton bones to bind skinned meshes to; when empty, CombineSkinnedMesh fills it with
        /// every Transform under root, root included.
        /// </summary>
        [SerializeField]
        public Transform[] skinedBones;

        /// <summary>
        /// Original bones and root bone of the currently combined renderer, written back when it is
        /// replaced or removed.
        /// </summary>
        internal Transform[] bonesBac;
        internal Transform rootBoneBac;
    }

    [SerializeField]
    private CombineData[] combineObjs;

    public void Transfer(RoleCombine source)
    {
        if (source.combineObjs == null)
        {
            return;
        }
        for (int i = 0; i != source.combineObjs.Length; ++i)
        {
            CombineData data = source.combineObjs[i];
            // Empty slots in the source are skipped.
            if (data == null || data.combineObj == null)
            {
                continue;
            }
            if (data.type == CombeineType.Attach)
            {
                Attach(data.key, data.combineObj);
            }
            else if (data.type == CombeineType.Skinned)
            {
                // Calling the source with null restores the mesh's original bones and hands back
                // its object, which is then rebound to this skeleton.
                GameObject obj = source.CombineSkinnedMesh(data.key, null);
                CombineSkinnedMesh(data.key, obj);
            }
        }
    }

	void Awake () 
    {
		
	}

    void Start()
    {
        
    }

    /// <summary>
    /// 合并对象
    /// </summary>
    /// <param name="key">合并key</param>
    /// <param name="obj">合并对象</param>
    /// <returns>返回上次合并的对象</returns>
    public GameObject Attach(string key, GameObject obj)
    {
        CombineData data = getAttachData(key);
        if (data == null)
        {
            Debug.LogError("RoleCombine::Attach error!attach data not exist!!key=" + key, gameObject);
            // When the key or root is missing, the given object comes back unchanged, so the
            // caller still holds it.
            return obj;
        }
        if (data.root == null)
        {
            Debug.LogError("RoleCombine::Attach error!there are no attach root!!key=" + key, gameObject);
            return obj;
        }
        // The previous object is neither unparented nor destroyed here; the caller receives it.
        GameObject lastCombine = data.combineObj;
        data.combineObj = null;
        if (obj != null)
        {
            Transform transform = obj.transform;
            transform.parent = data.root.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
            data.combineObj = obj;
        }
        return lastCombine;
    }

    /// <summary>
    /// 合并蒙皮mesh
    /// </summary>
    /// <param name="key">合并key</param>
    /// <param name="obj">合并对象</param>
    /// <returns>返回上次合并的对象</returns>
    public GameObject CombineSkinnedMesh(string key, GameObject obj)
    {
        CombineData data = getAttachData(key);
        if (data == null)
        {
            Debug.LogError("RoleCombine::CombineSkinnedMesh error!attach data not exist!!key=" + key, gameObject);
            return obj;
        }
        if (data.root == null)
        {
            Debug.LogError("RoleCombine::CombineSkinnedMesh error!there are no attach root!!key=" + key, gameObject);
            return obj;
        }
        SkinnedMeshRenderer renderer = null;
        if (obj != null)
        {
            renderer = obj.GetComponentInChildren<SkinnedMeshRenderer>();
            if (renderer == null)
            {
                Debug.LogError("RoleCombine::CombineSkinnedMesh error!combine obj has not skinnedmeshrenderer!!key=" + key, gameObject);
                return obj;
            }
        }
        // Filled once and then reused, so transforms added under root later are not picked up.
        if (data.skinedBones == null || data.skinedBones.Length == 0)
        {
            data.skinedBones = data.root.GetComponentsInChildren<Transform>();
        }
        GameObject lastCombine = null;
        {
            lastCombine = data.combineObj;
            // The previous mesh gets its own bindings back before it is returned.
            if (lastCombine != null)
            {
                SkinnedMeshRenderer srcRenderer = lastCombine.GetComponentInChildren<SkinnedMeshRenderer>();
                if (srcRenderer != null)
                {
                    srcRenderer.rootBone = data.rootBoneBac;
                    srcRenderer.bones = data.bonesBac;
                }
            }
            data.combineObj = null;
            data.rootBoneBac = null;
            data.bonesBac = null;
        }
        if (obj != null)
        {
            obj.transform.parent = this.transform;
            data.rootBoneBac = renderer.rootBone;
            renderer.rootBone = data.root.transform;
            List<Transform> bones = new List<Transform>();
            // Each renderer bone is replaced by the first skeleton transform with the same name,
            // and a bone with no match keeps its original transform. With renderer bones [Hip,
            // Spine, Tail] and a skeleton holding Hip and Spine, the result is [skeleton Hip,
            // skeleton Spine, original Tail].
            for (int i = 0; i != renderer.bones.Length; ++i)
            {
                for (int j = 0; j != data.skinedBones.Length; ++j)
                {
                    if (string.Equals(renderer.bones[i].name, data.skinedBones[j].name))
                    {
                        bones.Add(data.skinedBones[j]);
                        break;
                    }
                }
                // Count equals i only if the inner loop found no match for bone i.
                if (bones.Count == i)
                {
                    bones.Add(renderer.bones[i]);
                }
            }
            data.bonesBac = renderer.bones;
            renderer.bones = bones.ToArray();
            data.combineObj = obj;
        }
        return lastCombine;
    }

    private CombineData getAttachData(string key)
    {
        // Linear search by key; the first slot with an equal key wins.
        for (int i = 0; i != combineObjs.Length; ++i)
        {
            if (string.Equals(combineObjs[i].key, key))
            {
                return combineObjs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 清除所有合并
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i != combineObjs.Length; ++i)
         {
            CombineData data = combineObjs[i];
            if (data == null || data.combineObj == null)
            {
                continue;
            }
            // Objects returned by these calls are not kept by Clear.
            if (data.type == CombeineType.Attach)
            {
                Attach(data.key, null);
            }
            else if (data.type == CombeineType.Skinned)
            {
                CombineSkinnedMesh(data.key, null);
            }
         }
    }
}
