/*
 * Keeps Unity GameObjects referenced on the C# side and gives Lua integer handles instead, so Lua
 * passes ints and asks the pool for the object, transform or component each time. Each registered
 * object gets an ObjHolder in a slot of m_Pool, and its handle is the slot index plus one. Freed
 * slots go into m_FreeIndex and are reused by later registrations. Component handles encode their
 * object handle, so a component handle alone leads back to its holder. Holders record a parent
 * handle and a list of child handles, and removing an entry also removes the child handles
 * recorded under it, recursively.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace WelveZo
{
    /// <summary>
    /// 因为lua没有GC,所以gameobject对象不能失去引用，否则对象会丢失
    //所以将对象放到c#管理
    //如果担心gameobject断开引用，请不要直接使用lua的引用
    //通过lua指针将对象保存到c#中，c#通过lua指针将对象还回，这样才能正常使用gameobject
    /// </summary>
    public class LuaObjectPool
    {
        /// <summary>
        /// Record for one handle: the GameObject, a Transform cached on first use, the component
        /// handles issued for it, and the handles of child entries that are removed along with it.
        /// It is built only through create, so it always knows its owning pool.
        /// </summary>
        public class ObjHolder
        {
            /// <summary>
            /// Counter for the next component handle on this holder. It only grows, so a removed
            /// component's handle is not reissued by this holder.
            /// </summary>
            private int componentCount = 0;
            /// <summary>
            /// Maps component handle to component. Keys are componentCount +
            /// S_ComponnentHandleStart * handle, so the first two components of handle 3 get 30000
            /// and 30001.
            /// </summary>
            private Dictionary<int, Component> m_Components = new Dictionary<int, Component>();

            /// <summary>
            /// Slot index plus one, assigned by addToPool; it is -1 until then.
            /// </summary>
            internal int handle = -1;
            internal GameObject obj = null;
            internal LuaObjectPool m_Pool = null;
            private Transform m_Tran = null;
            private List<int> m_Childs = new List<int>();

            /// <summary>
            /// Handle of the parent entry in this pool, or ToLuaAccelerator.NULL for a root entry;
            /// set by addToPool and SetParent.
            /// </summary>
            internal int parent = ToLuaAccelerator.NULL;
            private ObjHolder(LuaObjectPool pool)
            {
                m_Pool = pool;
            }
            public static ObjHolder create(LuaObjectPool pool)
            {
                return new ObjHolder(pool);
            }
            public static void destroy(ObjHolder holder)
            {
                holder.destroy();
            }
            /// <summary>
            /// Frees each child handle first and passes false, so the child does not remove itself
            /// from m_Childs while this loop iterates that list. Each child's own destroy then
            /// frees its children in turn.
            /// </summary>
            private void destroy()
            {
                for (int i = 0; i != m_Childs.Count; ++i)
                {
                    m_Pool.removeObjRef(m_Childs[i], false);
                }
                m_Components.Clear();
                m_Childs.Clear();
                obj = null;
                m_Tran = null;
                m_Pool = null;
            }

            /// <summary>
            /// Reads obj.transform on first access and caches it; returns null while no object is
            /// set.
            /// </summary>
            public Transform tran
            {
                get
                {
                    if (m_Tran == null && obj != null)
                    {
                        m_Tran = obj.transform;
                    }
                    return m_Tran;
                }
            }
            internal void addChild(int handle)
            {
                m_Childs.Add(handle);
            }
            internal void removeChilld(int handle)
            {
                m_Childs.Remove(handle);
            }

            /// <summary>
            /// Recovers the owning object handle by integer division: 30001 / 10000 = 3. It is
            /// static, so callers holding only a component handle can find the holder.
            /// </summary>
            public static int comHandleToObjHandle(int comHandle)
            {
                return comHandle / S_ComponnentHandleStart;
            }

            /// <summary>
            /// A linear scan returns the existing handle if this exact component is already
            /// registered, so asking twice for one component yields a single handle. Otherwise the
            /// next handle is issued.
            /// </summary>
            public int AddComponent(Component com)
            {
                foreach (KeyValuePair<int, Component> pair in m_Components)
                {
                    if (pair.Value == com)
                    {
                        return pair.Key;
                    }
                }
                int comHandle = (componentCount++) + S_ComponnentHandleStart * handle;
                m_Components.Add(comHandle, com);
                return comHandle;
            }

            /// <summary>
            /// Returns ToLuaAccelerator.NULL when the object has no component of type t. Otherwise
            /// it returns the handle from AddComponent, reusing one already issued for that
            /// component.
            /// </summary>
            public int GetComponent(Type t)
            {
                Component com = obj.GetComponent(t);
                if (com == null)
                {
                    return ToLuaAccelerator.NULL;
                }
                return AddComponent(com);
            }
            /// <summary>
            /// Returns null for a handle this holder never issued or has already removed.
            /// </summary>
            public Component GetComponent(int comHandle)
            {
                if (m_Components.ContainsKey(comHandle))
                {
                    return m_Components[comHandle];
                }
                return null;
            }

            /// <summary>
            /// Drops only the handle mapping; the component itself is not touched.
            /// </summary>
            internal void RemoveComponent(int comHandle)
            {
                if (m_Components.ContainsKey(comHandle))
                {
                    m_Components.Remove(comHandle);
                }
            }
        }
        /// <summary>
        /// Shared instance, created on the first singleton() call and dropped by Clear.
        /// </summary>
        private static LuaObjectPool p_Singleton = null;
        /// <summary>
        /// Slot i holds the holder for handle i + 1, or null once that handle is freed.
        /// </summary>
        private BetterList<ObjHolder> m_Pool = new BetterList<ObjHolder>();
        /// <summary>
        /// Indices of freed slots, reused first-in first-out by addToPool before the list grows.
        /// </summary>
        private Queue<int> m_FreeIndex = new Queue<int>();
        /// <summary>
        /// Multiplier that separates the object part of a component handle from its per-holder
        /// counter.
        /// </summary>
        static readonly int S_ComponnentHandleStart = 10000;
        public LuaObjectPool()
        { 
        }
        public static LuaObjectPool singleton()
        {
            if (p_Singleton == null)
            {
                p_Singleton = new LuaObjectPool();
            }
            return p_Singleton;
        }
        public int poolSize
        {
            get
            {
                return m_Pool.size;
            }
        }
        public int freeSize
        {
            get
            {
                return m_FreeIndex.Count;
            }
        }
        //外部清理gameobject,对象已失去引用，但是栈表里还保留着，定时清理之
        //为了保险，在scene load结束时清理
        public void CleanPool()
        {
            int count = 0;
            for (int i = 0; i != m_Pool.size; ++i)
            {
                ObjHolder holder = m_Pool[i];
                if (holder != null)
                {
                    // Unity's overloaded == reports destroyed GameObjects as null, so this catches
                    // objects destroyed outside the pool. DestroyGameObject frees the slot and its
                    // child entries, and later iterations skip those freed slots.
                    if (holder.obj == null)
                    {
                        DestroyGameObject(holder.handle);
                        count++;
                    }
                }
            }
        }
		/// <summary>
		/// Logs every pooled object that is active itself but inactive in the hierarchy, meaning an
		/// ancestor is inactive. The object is passed as the log context.
		/// </summary>
		public void LogAllObject()
		{
			for(int i = 0; i != m_Pool.size;++i)
			{
				ObjHolder holder = m_Pool[i];
				if(holder != null)
				{
					if(holder.obj != null)
					{
						if(!holder.obj.activeInHierarchy &&
							holder.obj.activeSelf)
						{
                            Debug.Log(holder.obj.name, holder.obj);
						}
					}
				}
			}
		}
        /// <summary>
        /// Empties the pool and resets the singleton, so the next singleton() call builds a fresh
        /// pool. Holders lose their pool reference, and no GameObject is destroyed. Handles issued
        /// before the call no longer resolve.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i != m_Pool.size; ++i)
            {
                ObjHolder holder = m_Pool[i];
                if (holder != null)
                {
                    holder.m_Pool = null;
                }
            }
            m_Pool.Clear();
            m_FreeIndex.Clear();
            p_Singleton = null;
        }
        /// <summary>
        /// Scans every slot and returns the existing handle for obj, or registers obj as a root
        /// entry. The cost grows with the pool size.
        /// </summary>
        public int FindOrAddGameObjectHandle(GameObject obj)
        {
            //先找
            for (int i = 0; i != m_Pool.size; ++i)
            {
                ObjHolder holder = m_Pool[i];
                if (holder != null)
                {
                    if (holder.obj == obj)
                    {
                        return holder.handle;
                    }
                }
            }
            //没找到
            int handle = addToPool(obj, ToLuaAccelerator.NULL);            
            return handle;
        }
        /// <summary>
        /// Runs the same scan without registering and returns ToLuaAccelerator.NULL when obj is not
        /// pooled.
        /// </summary>
        public int FindGameObjectHandle(GameObject obj)
        {
            for (int i = 0; i != m_Pool.size; ++i)
            {
                ObjHolder holder = m_Pool[i];
                if (holder != null)
                {
                    if (holder.obj == obj)
                    {
                        return holder.handle;
                    }
                }
            }
            return ToLuaAccelerator.NULL;
        }
        /// <summary>
        /// Always registers a new slot, so calling it twice for one object yields two handles;
        /// FindOrAddGameObjectHandle is the lookup that reuses an existing handle.
        /// </summary>
        public int GetGameObjectHandle(GameObject obj, int parent)
        {
            return NewGameObject(obj, parent);
        }
        public int NewGameObject(GameObject obj, int parent = 0)
        {
            int handle = addToPool(obj, parent);            
            return handle;
        }
		///强制产生一个handle，当unity的gameObject被隐藏时要用到
		public int ForceNewGameObject(GameObject obj, int parent)
        {
            int handle = addToPool(obj, parent);
            return handle;
        }
        public GameObject GetGameObject(int handle)
        {
            // Handles of zero or below return null without logging. A freed slot logs an error and
            // returns null.
            if (handle > 0)
            {
                ObjHolder holder = m_Pool[handle - 1];
                if (holder != null)
                {
                    return holder.obj;
                }
                else
                {
                    ToLuaAccelerator.LogError("LuaObjectPool::GetGameObject get NULL!obj handle=" + handle);
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the same handle when its slot is live, and 0 for a handle of zero or below or
        /// for a freed slot, so it works as a validity check.
        /// </summary>
        public int GetGameObjectHandle(int handle)
        {
            if (handle > 0)
            {
                ObjHolder holder = m_Pool[handle - 1];
                if (holder != null)
                {
                    return holder.handle;
                }
                else
                {
                    ToLuaAccelerator.LogError("LuaObjectPool::GetGameObject get NULL!obj handle=" + handle);
                    return 0;
                }
            }
            return 0;
        }
        public Transform GetTransform(int handle)
        {
            if (handle > 0)
            {
                ObjHolder holder = m_Pool[handle - 1];
                if (holder != null)
                {
                    return holder.tran;
                }
                else
                {
                    ToLuaAccelerator.LogError("LuaObjectPool::GetTransform get NULL!obj handle=" + handle);
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// 外部删除使用
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        public bool DestroyGameObject(int handle)
        {
            return removeObjRef(handle, true);
        }
        /// <summary>
        /// Updates only the pool's parent/child bookkeeping, which decides what DestroyGameObject
        /// also frees. The Unity transform hierarchy is not changed.
        /// </summary>
        public void SetParent(int handle, int parent)
        {
            ObjHolder obj = m_Pool[handle - 1];
            if (obj == null)
            {
                return;
            }
            if (obj.parent != ToLuaAccelerator.NULL)
            {
                ObjHolder oldParent = m_Pool[obj.parent - 1];
                oldParent.removeChilld(handle);
            }
            //更新新的
            if (parent != ToLuaAccelerator.NULL)
            {
                ObjHolder newParent = m_Pool[parent - 1];
                newParent.addChild(handle);
            }
            //更新
            if (obj != null)
            {
                obj.parent = parent;
            }
        }
        /// <summary>
        /// Registers com under the holder for handle and returns its component handle, reusing one
        /// if com is already registered.
        /// </summary>
        public int AddComponent(int handle, Component com)
        {
            ObjHolder holder = m_Pool[handle - 1];
            int comHandle = holder.AddComponent(com);
            return comHandle;
        }
        public int GetComponent(int handle, Type t)
        {
            ObjHolder holder = m_Pool[handle - 1];
            int comHandle = holder.GetComponent(t);
            return comHandle;
        }
        /// <summary>
        /// Decodes the object handle from comHandle, then asks that holder. Returns null if the
        /// object slot has been freed or the component was removed.
        /// </summary>
        public Component GetComponent(int comHandle)
        {
            int handle = ObjHolder.comHandleToObjHandle(comHandle);
            ObjHolder holder = m_Pool[handle-1];
            if(holder == null)
            {
                return null;
            }
            return holder.GetComponent(comHandle);
        }
        public void DestroyComponent(int comHandle)
        {
            //lua主动销毁后，根据handle移除
            int handle = ObjHolder.comHandleToObjHandle(comHandle);
            ObjHolder holder = m_Pool[handle - 1];
            if (holder != null)
            {
                holder.RemoveComponent(comHandle);
            }
        }
        /// <summary>
        /// dettachParent is true for direct removals and false when a parent's destroy frees its
        /// children. Freeing a slot nulls it and queues its index for reuse.
        /// </summary>
        bool removeObjRef(int handle, bool dettachParent)
        {
            ObjHolder obj = m_Pool[handle - 1];
            if (obj != null)
            {
                if (dettachParent)
                {
                    //归还时，如果parent存在移除之
                    if (obj.parent != ToLuaAccelerator.NULL)
                    {
                        ObjHolder parent = m_Pool[obj.parent - 1];
                        if (parent != null)
                        {
                            parent.removeChilld(handle);
                        }
                    }
                }
                ObjHolder.destroy(obj);
                obj = null;
                m_Pool[handle - 1] = null;
                m_FreeIndex.Enqueue(handle - 1);
                return true;
            }
            else
            {
                ToLuaAccelerator.LogError("LuaObjectPool::DestroyGameObject get NULL!obj handle=" + handle);
            }
            return false;
        }
        int addToPool(GameObject obj, int parent)
        {
            ObjHolder holder = ObjHolder.create(this);
            holder.obj = obj;
            // Takes the oldest freed slot when there is one, otherwise appends. With slots 0 to 4
            // used and slot 1 freed, the new holder gets handle 2.
            if (m_FreeIndex.Count != 0)
            {
                int freeIndex = m_FreeIndex.Dequeue();
                m_Pool[freeIndex] = holder;
                //发出编号
                holder.handle = freeIndex + 1;
            }
            else
            {            
                m_Pool.Add(holder);
                holder.handle = m_Pool.size;
            }
            // When a parent is given, the new handle is added to the parent's child list, so
            // freeing the parent also frees it.
            if (parent != ToLuaAccelerator.NULL)
            {
                holder.parent = parent;
                m_Pool[parent - 1].addChild(holder.handle);
            }
            return holder.handle;
        }
    }
}
