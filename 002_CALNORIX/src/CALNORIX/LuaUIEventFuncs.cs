/*
 * Forwards NGUI's click, press and drag on this object to Lua: the functions registered with
 * registerLuaEvent get the object's handle (press also the pressed state, drag the delta). Each kind
 * is forwarded only while its Need flag is on; handlers added with the Add*Event calls follow the
 * same flags.
 */
using LuaInterface;
using UnityEngine;

namespace CALNORIX
{
    public class LuaUIEventFuncs : MonoBehaviour
    {
        public bool NeedClick = true;
        public bool NeedPress = true;
        public bool NeedDrag = true;

        private int objHandle;
        private LuaFunction clickFunc;
        private LuaFunction pressFunc;
        private LuaFunction dragFunc;
        private UIEventListener.VoidDelegate clickEvents;
        private UIEventListener.BoolDelegate pressEvents;
        private UIEventListener.VectorDelegate dragEvents;

        private void Awake()
        {
            UIEventListener listener = UIEventListener.Get(gameObject);
            listener.onClick += OnClickEvent;
            listener.onPress += OnPressEvent;
            listener.onDrag += OnDragEvent;
        }

        /// <summary>
        /// The Lua functions for this object's events; a nil one leaves that event out.
        /// </summary>
        public void registerLuaEvent(int handle, LuaFunction click, LuaFunction press, LuaFunction drag)
        {
            objHandle = handle;
            clickFunc = click;
            pressFunc = press;
            dragFunc = drag;
        }

        public void AddClickEvent(UIEventListener.VoidDelegate action)
        {
            clickEvents += action;
        }

        public void AddPressEvent(UIEventListener.BoolDelegate action)
        {
            pressEvents += action;
        }

        public void AddDragEvent(UIEventListener.VectorDelegate action)
        {
            dragEvents += action;
        }

        private void OnClickEvent(GameObject go)
        {
            if (!NeedClick)
            {
                return;
            }
            if (clickFunc != null)
            {
                clickFunc.Call(objHandle);
            }
            if (clickEvents != null)
            {
                clickEvents(go);
            }
        }

        private void OnPressEvent(GameObject go, bool state)
        {
            if (!NeedPress)
            {
                return;
            }
            if (pressFunc != null)
            {
                pressFunc.Call(objHandle, state);
            }
            if (pressEvents != null)
            {
                pressEvents(go, state);
            }
        }

        private void OnDragEvent(GameObject go, Vector2 delta)
        {
            if (!NeedDrag)
            {
                return;
            }
            if (dragFunc != null)
            {
                dragFunc.Call(objHandle, delta);
            }
            if (dragEvents != null)
            {
                dragEvents(go, delta);
            }
        }
    }
}
