/*
 * Exposes DOTween animations to Lua scripts. Each Do* method resolves an integer handle to a
 * Transform through LuaObjectPool, snaps the animated property to the start value, and starts a
 * tween toward the end value. It also wires optional Lua callbacks for play and completion.
 * Integer codes sent from Lua are turned into DOTween enums by GetEaseType, GetRotateMode and
 * GetPathType. No tween reference is returned to the caller, and DoKillAll and Clear act on every
 * DOTween tween at once.
 */
using DG.Tweening;
using LuaInterface;
using UnityEngine;
using Transform = UnityEngine.Transform;

namespace WelveZo
{
    public class DoTweenToLua
    {
        /// <summary>
        /// Tweens the world position. Because from is assigned before the tween is created, the
        /// motion starts at the given point rather than wherever the transform currently is. The
        /// overshoot value is forwarded to SetEase, which uses it for Back and Flash eases.
        /// </summary>
        public static void DoMove(int handle, Vector3 from, Vector3 to, float time, LuaFunction playFunc, LuaFunction completeFunc,
            int easetype,float overshoot = 0.70158f)
        {
            Transform tran = LuaObjectPool.singleton().GetTransform(handle);
            tran.position = from;
            Tweener tween = tran.DOMove(to, time);
            // The integer code is mapped by GetEaseType, so for example easetype 6 gives OutQuad
            // and an unknown code such as 99 gives InOutBack.
            tween.SetEase(GetEaseType(easetype),overshoot);
            if (playFunc != null)
            {
                // The Lua function is captured by the closure and called with no arguments when
                // the tween starts playing.
                tween.onPlay = delegate { playFunc.Call(); };
            }
            if (completeFunc != null)
            {
                tween.onComplete = delegate { completeFunc.Call(); };
            }
            // Clears the captured local variable when DOTween kills the tween; the tween is not
            // referenced anywhere else in this class.
            tween.onKill = delegate
            {
                tween = null;
            };
        }

        /// <summary>
        /// Same flow as DoMove, but from and to are read as positions relative to the parent
        /// through localPosition.
        /// </summary>
        public static void DoLocalMove(int handle, Vector3 from, Vector3 to, float time, LuaFunction playFunc,
            LuaFunction completeFunc, int easetype, float overshoot = 0.70158f)
        {
            Transform tran = LuaObjectPool.singleton().GetTransform(handle);
            tran.localPosition = from;
            Tweener tween = tran.DOLocalMove(to, time);
            tween.SetEase(GetEaseType(easetype),overshoot);
             
            if (playFunc != null)
            {
                tween.onPlay = delegate { playFunc.Call(); };
            }
            if (completeFunc != null)
            {
                tween.onComplete = delegate { completeFunc.Call(); };
            }
            tween.onKill = delegate
            {
                tween = null;
            };
        }

        /// <summary>
        /// The transform must carry a UIWidget, since the color is read from and written to that
        /// component. Only alpha is animated, from the from value to the to value.
        /// </summary>
        public static void DoAlpha(int handle, float from, float to, float time, LuaFunction playFunc, LuaFunction completeFunc,
            int easetype, float overshoot = 0.70158f)
        {
            Transform tran = LuaObjectPool.singleton().GetTransform(handle);
            UIWidget widget = tran.GetComponent<UIWidget>();
            // Keeps the widget's current red, green and blue and replaces only alpha, so the fade
            // starts at the from value.
            widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, from);
            // The getter and setter lambdas let DOTween read and write widget.color on each
            // update, because the color is a property and not a Transform shortcut.
            Tweener tween = DOTween.ToAlpha(() => widget.color, x => widget.color = x, to, time);
            tween.SetEase(GetEaseType(easetype),overshoot);
            if (playFunc != null)
            {
                tween.onPlay = delegate { playFunc.Call(); };
            }
            if (completeFunc != null)
            {
                tween.onComplete = delegate { completeFunc.Call(); };
            }
            tween.onKill = delegate
            {
                tween = null;
            };
        }

        /// <summary>
        /// Sets localScale to from before tweening, so scale changes relative to the parent and
        /// starts at the given size.
        /// </summary>
        public static void DoScale(int handle, Vector3 from, Vector3 to, float time, LuaFunction playFunc, LuaFunction completeFunc,
            int easetype,float overshoot = 0.70158f)
        {
            Transform tran = LuaObjectPool.singleton().GetTransform(handle);
            tran.localScale = from;
            Tweener tween = tran.DOScale(to, time);
            tween.SetEase(GetEaseType(easetype),overshoot);

            if (playFunc != null)
            {
                tween.onPlay = delegate { playFunc.Call(); };
            }
            if (completeFunc != null)
            {
                tween.onComplete = delegate { completeFunc.Call(); };
            }
            tween.onKill = delegate
            {
                tween = null;
            };
        }

        /// <summary>
        /// The from and to values are Euler angles in degrees. No SetEase call is made, so this
        /// tween keeps DOTween's default ease, and overshoot does not affect it.
        /// </summary>
        public static void DoRotate(int handle, Vector3 from, Vector3 to, float time, LuaFunction playFunc, LuaFunction completeFunc,
            int rotateMode,float overshoot = 0.70158f)
        {
            Transform tran = LuaObjectPool.singleton().GetTransform(handle);
            tran.localRotation = Quaternion.Euler(from.x, from.y, from.z);

            // rotateMode is mapped by GetRotateMode, which decides whether to takes the shortest
            // route, may pass 360 degrees, or is added along an axis.
            Tweener tween = tran.DOLocalRotate(to, time, GetRotateMode(rotateMode));

            if (playFunc != null)
            {
                tween.onPlay = delegate { playFunc.Call(); };
            }
            if (completeFunc != null)
            {
                tween.onComplete = delegate { completeFunc.Call(); };
            }
            tween.onKill = delegate
            {
                tween = null;
            };
        }

        /// <summary>
        /// Moves along a three-point path in local space, starting from pos1. Like DoRotate, it
        /// sets no ease and does not use overshoot.
        /// </summary>
        public static void DoLocalMovePath(int handle, Vector3 pos1, Vector3 pos2, Vector3 pos3, float time,
            LuaFunction playFunc, LuaFunction completeFunc, int pathType, float overshoot = 0.70158f)
        {
            Transform tran = LuaObjectPool.singleton().GetTransform(handle);
            Vector3[] Points = new[] { pos1, pos2, pos3 };
            tran.localPosition = pos1;
            // PathMode.Full3D lets the path move freely on all three axes. The path type comes
            // from GetPathType.
            Tweener tween = tran.DOLocalPath(Points, time, GetPathType(pathType), PathMode.Full3D);

            if (playFunc != null)
            {
                tween.onPlay = delegate { playFunc.Call(); };
            }
            if (completeFunc != null)
            {
                tween.onComplete = delegate { completeFunc.Call(); };
            }
            tween.onKill = delegate
            {
                tween = null;
            };
        }

        /// <summary>
        /// Kills every active tween, including ones that were not started through this class.
        /// </summary>
        public static void DoKillAll()
        {
            DOTween.KillAll();
        }

        /// <summary>
        /// Beyond killing all tweens, DOTween.Clear also resets DOTween's cached pools and
        /// capacities.
        /// </summary>
        public static void Clear()
        {
            DOTween.Clear();
        }

        /// <summary>
        /// Only 0 selects Linear, which gives straight segments between points. Every other code,
        /// such as 1 or 7, selects CatmullRom, a curved path through the points.
        /// </summary>
        public static PathType GetPathType(int pathType)
        {
            switch (pathType)
            {
                case 1:
                    return PathType.CatmullRom;
                case 0:
                    return PathType.Linear;
                default:
                    return PathType.CatmullRom;
            }
        }

        /// <summary>
        /// Codes 2 and 3 map to WorldAxisAdd and LocalAxisAdd in that order. Any unknown code, such
        /// as -1 or 4, falls back to FastBeyond360, the same result as code 1.
        /// </summary>
        public static RotateMode GetRotateMode(int rotateMode)
        {
            switch (rotateMode)
            {
                case 0:
                    return RotateMode.Fast;
                case 1:
                    return RotateMode.FastBeyond360;
                case 3:
                    return RotateMode.LocalAxisAdd;
                case 2:
                    return RotateMode.WorldAxisAdd;
                default:
                    return RotateMode.FastBeyond360;
            }
        }

        /// <summary>
        /// convert int value to Ease
        /// </summary>
        /// <param name="easeType">EaseType</param>
        /// <returns>Ease</returns>
        public static Ease GetEaseType(int easeType)
        {
            // Codes 0 to 37 map one by one in the order shown. Any other value, such as -1 or 38,
            // falls back to InOutBack, the same result as code 28.
            switch (easeType)
            {
                case 0:
                    return Ease.Unset;
                case 1:
                    return Ease.Linear;
                case 2:
                    return Ease.InSine;
                case 3:
                    return Ease.OutSine;
                case 4:
                    return Ease.InOutSine;
                case 5:
                    return Ease.InQuad;
                case 6:
                    return Ease.OutQuad;
                case 7:
                    return Ease.InOutQuad;
                case 8:
                    return Ease.InCubic;
                case 9:
                    return Ease.OutCubic;
                case 10:
                    return Ease.InOutCubic;
                case 11:
                    return Ease.InQuart;
                case 12:
                    return Ease.OutQuart;
                case 13:
                    return Ease.InOutQuart;
                case 14:
                    return Ease.InQuint;
                case 15:
                    return Ease.OutQuint;
                case 16:
                    return Ease.InOutQuint;
                case 17:
                    return Ease.InExpo;
                case 18:
                    return Ease.OutExpo;
                case 19:
                    return Ease.InOutExpo;
                case 20:
                    return Ease.InCirc;
                case 21:
                    return Ease.OutCirc;
                case 22:
                    return Ease.InOutCirc;
                case 23:
                    return Ease.InElastic;
                case 24:
                    return Ease.OutElastic;
                case 25:
                    return Ease.InOutElastic;
                case 26:
                    return Ease.InBack;
                case 27:
                    return Ease.OutBack;
                case 28:
                    return Ease.InOutBack;
                case 29:
                    return Ease.InBounce;
                case 30:
                    return Ease.OutBounce;
                case 31:
                    return Ease.InOutBounce;
                case 32:
                    return Ease.Flash;
                case 33:
                    return Ease.InFlash;
                case 34:
                    return Ease.OutFlash;
                case 35:
                    return Ease.InOutFlash;
                case 36:
                    // Codes 36 and 37 pass DOTween's internal ease values straight through, and
                    // none of the Do* methods here supplies a custom curve alongside 37.
                    return Ease.INTERNAL_Zero;
                case 37:
                    return Ease.INTERNAL_Custom;
                default:
                    return Ease.InOutBack;
            }
        }
    }
}
