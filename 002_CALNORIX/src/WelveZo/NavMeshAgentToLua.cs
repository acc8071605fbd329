/*
 * Lua bindings that drive a NavMeshAgent by component handle and query paths on the NavMesh.
 * Targets and positions are first snapped onto the mesh with NavMesh.SamplePosition within
 * SampleRange. The adjusted point is returned, so Lua can see where the agent will really go.
 * s_NavMeshHit and s_Path are static scratch objects shared by every call, and each call
 * overwrites what the previous one left in them.
 */
using UnityEngine;
using UnityEngine.AI;
namespace WelveZo
{
    public class NavMeshAgentToLua : ComponentToLua<NavMeshAgent>
    {
        static NavMeshHit s_NavMeshHit = new NavMeshHit();
        static NavMeshPath s_Path = new NavMeshPath();

        /// <summary>
        /// 采样区域
        /// </summary>
        public static float SampleRange = 10;

        /// <summary>
        /// 判定直线寻路很接近边缘的距离
        /// </summary>
        public static float WarpEdgePrecision = 0.04f;
        /// <summary>
        /// 判定到导航点后，以法线按照负法线方向做偏移，防止出现射线直线点查找，被线段覆盖引起无法查找到目标的问题
        /// </summary>
        public static float WarpPosOffset = 1;

        public static Vector3 SetDestination(int comHandle, Vector3 target)
        {
            NavMeshAgent nm = GetCom(comHandle);
            // Traces along the mesh from the agent towards target. If a border blocks the way, the
            // border hit becomes the destination.
            bool hasBorder = nm.Raycast(target, out s_NavMeshHit);
            if (hasBorder)
            {
                Vector3 sample = s_NavMeshHit.position;
                Vector3 curPos = nm.nextPosition;
                if(WarpEdgePrecision >= 0)
                {
                    Vector2 curPos_XZ = new Vector2(curPos.x, curPos.z);
                    Vector2 sample_XZ = new Vector2(sample.x, sample.z);
                    // The agent already stands at the border, so heading for the hit would not
                    // move it. For example, an agent at (0,0,0) and a hit at (0.1,0,0.1) give 0.02
                    // <= 0.04, and the agent slides along the edge instead.
                    if ((curPos_XZ - sample_XZ).sqrMagnitude <= WarpEdgePrecision)
                    {
                        // Uses the raycast's edge normal, or looks up the closest edge when that
                        // normal is zero. Sliding is skipped if neither gives a normal.
                        if (s_NavMeshHit.normal != Vector3.zero ||
                                (NavMesh.FindClosestEdge(s_NavMeshHit.position, out s_NavMeshHit, NavMesh.AllAreas) && s_NavMeshHit.normal != Vector3.zero))
                        {
                            //与法线垂直交于平面的射线
                            Vector3 project = target - curPos;
                            // Flattened so that the slide direction stays horizontal.
                            project.y = 0;
                            // Removing the part along the normal leaves the part of the wanted
                            // direction that runs along the edge. If the direction is parallel to
                            // the normal, the result is zero and the sample point does not move.
                            Vector3 projectOnPlane = Vector3.ProjectOnPlane(project, s_NavMeshHit.normal);
                            projectOnPlane = projectOnPlane.normalized * WarpPosOffset;

                            // Snaps the shifted point back onto the mesh; if that fails, the
                            // border hit is kept.
                            if (NavMesh.SamplePosition(sample + projectOnPlane, out s_NavMeshHit, SampleRange, NavMesh.AllAreas))
                            {
                                sample = s_NavMeshHit.position;
                            }
                        }
                    }
                }
                target = sample;
            }
            nm.SetDestination(target);
            // Returns the destination actually set, which may differ from the one requested.
            return target;
        }
        /// <summary>
        /// 自动点击寻路寻到可到点修正位置
        /// </summary>
        /// <param name="comHandle"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static Vector3 SetDestinationAuto(int comHandle, Vector3 target)
        {
            NavMeshAgent nm = GetCom(comHandle);
            // If no mesh point lies within SampleRange, the raw target is used.
            if (NavMesh.SamplePosition(target, out s_NavMeshHit, SampleRange, NavMesh.AllAreas))
            {
                target = s_NavMeshHit.position;
            }
            s_Path.ClearCorners();
            // On failure or a partial path, the agent's current path is left as it is and its
            // current position is returned.
            if (!nm.CalculatePath(target, s_Path) || s_Path.status != NavMeshPathStatus.PathComplete)
            {
                target = nm.gameObject.transform.position;
            }
            else
            {
                nm.SetPath(s_Path);
            }
            return target;
        }
        /// <summary>
        /// 不自动行走，单纯设置导航器世界坐标，不绘制路径
        /// </summary>
        /// <param name="comHandle"></param>
        /// <param name="position"></param>
        public static void SetPosition(int comHandle, Vector3 position)
        {
            NavMeshAgent nm = GetCom(comHandle);
            if (NavMesh.SamplePosition(position, out s_NavMeshHit, SampleRange, NavMesh.AllAreas))
            {
                position = s_NavMeshHit.position;
            }
            // Warp teleports the agent. The unsnapped position is used when sampling fails.
            nm.Warp(position);
        }
        /// <summary>
        /// 不自动行走，单纯设置对象世界坐标，不绘制路径
        /// </summary>
        /// <param name="objHandle"></param>
        /// <param name="position"></param>
        public static void SetNotAgentPos(int objHandle, Vector3 position)
        {
            // Takes an object handle, not a component handle. The object is moved through
            // GameObjectToLua even when sampling fails, after a warning is logged.
            if (NavMesh.SamplePosition(position, out s_NavMeshHit, SampleRange, NavMesh.AllAreas))
            {
                position = s_NavMeshHit.position;
            }
            else
            {
                Debug.LogWarning("NavMeshAgentToLua::SetNotAgentPos warning!!position has not sample to the navmesh,pos=" + position);
            }
            GameObjectToLua.SetPosition(objHandle, position);
        }
        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="comHandle"></param>
        public static void StopMove(int comHandle)
        {
            NavMeshAgent nm = GetCom(comHandle);
            // Velocity is zeroed first so the agent halts at once. ResetPath runs only when a path
            // exists.
            nm.velocity = Vector3.zero;
            if (nm.hasPath)
            {
                nm.ResetPath();
            }
        }
        public static int IsMoving(int comHandle)
        {
            NavMeshAgent nm = GetCom(comHandle);
            // Check if we've reached the destination
            if (!nm.pathPending && nm.remainingDistance <= nm.stoppingDistance)
            {
                if (!nm.hasPath || nm.velocity.sqrMagnitude == 0f)
                {
                    return ToLuaAccelerator.boolToInt(false);
                }
            }
            return ToLuaAccelerator.boolToInt(true);
        }

        public static void Init(int comHandle)
        {
            NavMeshAgent nm = GetCom(comHandle);
            // Fixed defaults; with autoBraking off, the agent does not slow down before reaching
            // its destination.
            nm.speed = 8f;
            nm.angularSpeed = 3600;
            nm.acceleration = 100;
            nm.stoppingDistance = 0.3f;
            nm.autoBraking = false;
            nm.radius = 0;
            nm.height = 2;
        }
        public static void SetSpeed(int comHandle, float speed)
        {
            NavMeshAgent nm = GetCom(comHandle);
            nm.speed = speed;
        }
        public static void SetRadius(int comHandle, float radius)
        {
            NavMeshAgent nm = GetCom(comHandle);
            nm.radius = radius;
        }
        public static void SetAngularSpeed(int comHandle, float angularSpeed)
        {
            NavMeshAgent nm = GetCom(comHandle);
            nm.angularSpeed = angularSpeed;
        }
        public static void SetAcceleration(int comHandle, float acceleration)
        {
            NavMeshAgent nm = GetCom(comHandle);
            nm.acceleration = acceleration;
        }
        public static void SetStoppingDistance(int comHandle, float stoppingDistance)
        {
            NavMeshAgent nm = GetCom(comHandle);
            nm.stoppingDistance = stoppingDistance;
        }
        public static void SetautoBraking(int comHandle, int autoBraking)
        {
            NavMeshAgent nm = GetCom(comHandle);
            nm.autoBraking = ToLuaAccelerator.intToBool(autoBraking);
        }
        public static void SetHeight(int comHandle, float height)
        {
            NavMeshAgent nm = GetCom(comHandle);
            nm.height = height;
        }
        public static Vector3[] CalculatePath(int comHandle, Vector3 targetPos)
        {
            //采样一个可用点
            if (!NavMesh.SamplePosition(targetPos, out s_NavMeshHit, SampleRange, NavMesh.AllAreas))
            {
                return null;
            }
            targetPos = s_NavMeshHit.position;

            NavMeshAgent nm = GetCom(comHandle);
            s_Path.ClearCorners();
            if (!nm.CalculatePath(targetPos, s_Path))
            {
                return null;
            }
            if (s_Path.status != NavMeshPathStatus.PathComplete)
            {
                return null;
            }
            return s_Path.corners;
        }
        /// <summary>
        /// Works without an agent: both ends are snapped to the mesh, and any failure yields null.
        /// </summary>
        public static Vector3[] CalculatePathStartToTarget(Vector3 start, Vector3 target)
        {
            //采样一个可用点
            if (!NavMesh.SamplePosition(start, out s_NavMeshHit, SampleRange, NavMesh.AllAreas))
            {
                return null;
            }
            start = s_NavMeshHit.position;
            //采样一个可用点
            if (!NavMesh.SamplePosition(target, out s_NavMeshHit, SampleRange, NavMesh.AllAreas))
            {
                return null;
            }
            target = s_NavMeshHit.position;

            if (!NavMesh.CalculatePath(start, target, NavMesh.AllAreas, s_Path))
            {
                return null;
            }
            if (s_Path.status != NavMeshPathStatus.PathComplete)
            {
                return null;
            }
            return s_Path.corners;
        }
    }
}
