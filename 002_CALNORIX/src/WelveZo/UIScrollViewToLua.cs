/*
 * Lua entry points for an NGUI UIScrollView addressed by handle. They map small integer codes to
 * enum values and wrap Lua functions as drag callbacks.
 */
using UnityEngine;
using LuaInterface;


namespace WelveZo
{
    public class UIScrollViewToLua : ComponentToLua<UIScrollView>
    {
        public static void SetMovement(int comHandle, int type_)
        {
            UIScrollView bindcom = GetCom(comHandle);
            // 1 is vertical and 2 horizontal; any other code leaves movement unchanged.
            if (type_ == 1)
            {
                bindcom.movement = UIScrollView.Movement.Vertical;
            }
            else if (type_ == 2)
            {
                bindcom.movement = UIScrollView.Movement.Horizontal;
            }
        }

        public static void ResetPosition(int comHandle)
        {
            UIScrollView bindcom = GetCom(comHandle);
            bindcom.ResetPosition();

        }

        public static void DisableSpring(int comHandle)
        {
            UIScrollView bindcom = GetCom(comHandle);
            bindcom.DisableSpring();
        }

        public static void SetOnDragStarted(int comHandle,LuaFunction func)
        {
            UIScrollView bindcom = GetCom(comHandle);
            // Assignment replaces any earlier drag-start callback, so only the last Lua function
            // set here is called.
            bindcom.onDragStarted = delegate()
            {
                func.Call();
            };
        }

        public static void SetOnDragFinished(int comHandle, LuaFunction func)
        {
            UIScrollView bindcom = GetCom(comHandle);
            // This also replaces the earlier callback rather than adding to it.
            bindcom.onDragFinished = delegate()
            {
                func.Call();
            };
        }


        public static void SetDragEffect(int comHandle,int effect)
        {
            UIScrollView bindcom = GetCom(comHandle);
            // 1 is Momentum, 2 MomentumAndSpring and 3 None; other values keep the current effect.
            switch (effect)
            {
                case 1:
                    bindcom.dragEffect = UIScrollView.DragEffect.Momentum;
                    break;
                case 2:
                    bindcom.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                    break;
                case 3:
                    bindcom.dragEffect = UIScrollView.DragEffect.None;
                    break;
            }
        }
    }

}
