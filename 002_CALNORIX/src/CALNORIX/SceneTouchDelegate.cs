/*
 * Turns mouse or touch input into points in the 3D scene and forwards them to Lua callbacks as
 * down, move and up events. SceneTouchDelegate is a plain singleton, so its Update has to be
 * called every frame from elsewhere. A press that is not over an NGUI object starts a touch,
 * movement is sampled every eighth frame, and the release ends it. Each point comes from a physics
 * raycast from the main camera, and the collider hit is kept for Lua to fetch.
 */
using WelveZo;
using LuaInterface;
using UnityEngine;

namespace CALNORIX{

    /// <summary>
    /// point detect event for process touch
    /// even the ui is transparnet,we need know the touch point in scene
    /// add this event and it will allways send the point in the scene
    /// and we should remove the listener because of the performence when process touch
    /// </summary>
    public class SceneTouchDelegate
    {
        delegate void TouchFunc(Vector3 pos);
        private static SceneTouchDelegate p_Singleton = null;
        /// <summary>
        /// True only between a delivered down event and a delivered up event.
        /// </summary>
        private bool m_IsTouch = false;
        private Vector3 showTouchPos = Vector3.zero;
        private int m_CurrentMoveFrame;
        private Vector3 m_LastMoveEvePos = Vector3.zero;
        private string m_RootName = string.Empty;
        private GameObject touchedObject;
        private int touchLayerMask = Layers.GetMask(Layers.ColliderScene,Layers.ColliderRole);
        static LuaFunction m_LuaTouchUp;
        static LuaFunction m_LuaTouchDown;
        static LuaFunction m_LuaTouchMove;
        private SceneTouchDelegate()
        {

        }
        public static SceneTouchDelegate Singleton()
        {
            if (p_Singleton == null)
            {
                p_Singleton = new SceneTouchDelegate();
            }
            return p_Singleton;
        }
        public void Update()
        {

            // Vector3.zero doubles as the no-hit value, so a hit exactly at the origin is treated
            // as a miss.
            TouchFunc touchEvent = null;
            Vector3 touchPos = Vector3.zero;
            if (m_IsTouch)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    // A release that hits no collider ends the touch at the last point sent.
                    touchEvent = onTouchUp;
                    touchPos = getTouchScenePos(out touchedObject);
                    if (touchPos == Vector3.zero)
                        touchPos = showTouchPos;
                }
                else
                {
                    m_CurrentMoveFrame++;
                    if (m_CurrentMoveFrame >= 8)     //每8帧发送一次点击事件
                    {
                        m_CurrentMoveFrame = 0;
                        //加入这一次事件判断
                        touchPos = getTouchScenePos(out touchedObject);
                        // A move is sent only when Tools.isDisLonger(2f, ...) is false for the
                        // last sent point and the new one.
                        if (!Tools.isDisLonger(2f, m_LastMoveEvePos, touchPos))
                        {
                            touchEvent = onTouchMove;
                        }
                    }
                }
            }
            else
            {
                if (!Input.GetMouseButtonDown(0))
                    return;
                if (isTouchUI())
                    return;
                // A down over empty space sends nothing and leaves m_IsTouch false, so no touch
                // begins.
                touchEvent = onTouchDown;
                m_CurrentMoveFrame = 0;
            }
            if (touchEvent != null)//最终计算发送点击事件
            {
                // Down events raycast here, while up and move events reuse the point found above.
                if (touchPos == Vector3.zero)//满足判定时间的时候没有被使用
                {
                    touchPos = getTouchScenePos(out touchedObject);
                }
                if (touchPos != Vector3.zero)//游戏场景点的点
                {
                    touchEvent(touchPos);
                }
            }
        }
        private bool isTouchUI()
        {
            var hoverObj = UICamera.hoveredObject;
            if(hoverObj == null)
            {
                return false;
            }
            // The UI root itself is not counted as UI, so touches that only hover it reach the
            // scene.
            if(hoverObj.name == rootName)
            {
                return false;
            }
            return true;
        }
        public int TouchLayerMask
        {
            get { return touchLayerMask; }
            set { touchLayerMask = value; }
        }
        private Vector3 getTouchScenePos(out GameObject touchObj)
        {
            // Without a SceneDataHolder or a main camera no point is produced, which suppresses
            // every event.
            if(SceneDataHolder.singleton() == null)
            {
                touchObj = null;
                return Vector3.zero;
            }

            if(Camera.main == null)
            {
                touchObj = null;
                return Vector3.zero;
            }
            RaycastHit result;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Rays reach 100 units and only hit touchLayerMask layers, ColliderScene and
            // ColliderRole unless changed through TouchLayerMask.
            if (!Physics.Raycast(ray, out result, 100f, touchLayerMask))
            {
                touchObj = null;
                return Vector3.zero;
            }
            else
            {
                touchObj = result.collider.gameObject;
                return result.point;
            }
        }

        private void onTouchDown(Vector3 pos)
        {
            m_IsTouch = true;
            showTouchPos = pos;
            m_LastMoveEvePos = pos;
            if(m_LuaTouchDown != null)
            {
                m_LuaTouchDown.Call(pos);
            }
        }
        private void onTouchMove(Vector3 pos)
        {
            showTouchPos = pos; 
            m_LastMoveEvePos = pos;
            if (m_LuaTouchMove != null)
            {
                m_LuaTouchMove.Call(pos);
            }
        }
        private void onTouchUp(Vector3 pos)
        {
            m_IsTouch = false;
            showTouchPos = pos;
            if (m_LuaTouchUp != null)
            {
                m_LuaTouchUp.Call(pos);
            }
        }
        private string rootName
        {
            get {
                // Read lazily from PanelManager on first use; string.Empty means it has not been
                // read yet.
                if (m_RootName == string.Empty)
                    m_RootName = PanelManager.Singleton().Root.name;
                return m_RootName;
            }
        }
        public GameObject TouchedObject
        {
            // Updated on every sample, and set to null on misses, so it reflects the latest
            // raycast.
            get { return touchedObject; }
        }



        //to lua
        public static int GetTouchObjectToLua()
        {
            GameObject gb = Singleton().TouchedObject;
            if(gb == null)
            {
                // Lua gets ToLuaAccelerator.NULL when nothing was hit, otherwise a handle for the
                // object from LuaObjectPool.
                return ToLuaAccelerator.NULL;
            }
            return LuaObjectPool.singleton().FindOrAddGameObjectHandle(gb);
        }
        public static void RegisterLuaEvent(LuaFunction touch_up,LuaFunction touch_down,LuaFunction touch_move)
        {
            // Replaces any earlier callbacks; a null function just skips that event type.
            m_LuaTouchUp = touch_up;
            m_LuaTouchDown = touch_down;
            m_LuaTouchMove = touch_move;
        }
    }
}
