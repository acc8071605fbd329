/*
 * Moves its object along a curved arc to a target transform, then calls an optional Lua callback.
 * SetPos picks the arc center and starts the motion, and Update advances it each frame until the
 * object is within 10 units of the target.
 */
using UnityEngine;
using LuaInterface;

namespace CALNORIX
{
	public class CurverMove : MonoBehaviour
	{

		[SerializeField]
		private float journeyTime=4f;
		private Vector2 RandX=Vector2.zero;
		private Vector2 RandY=Vector2.zero;
		private Transform sunset;
		
		private Vector3 centerPy;
		private Vector3 center;
		
		private float startTime;
		private bool startMove=false;
		
		private LuaFunction func;

		void  Awake()
		{
			startTime=Time.time;

		}


		void  Update()
		{
			if (startMove) {
				float fracComplete=(Time.time-startTime)/ journeyTime;
				Vector3 riseRelCenter=transform.localPosition-center;
				Vector3 setRelCenter=sunset.localPosition-center;

				// Slerp starts from the current position each frame rather than the start point,
				// with both ends measured from center.
				transform.localPosition=Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
				transform.localPosition+=center;
				if(Vector3.Magnitude(transform.localPosition-sunset.localPosition)<=10f){
					startMove=false;
					if(func!=null)
							func.Call();
				}
			}
		}
		public void SetPos(Transform to,LuaFunction func){
			sunset = to;
			if(sunset == null)
			{
				return;
			}
			// Example: from (0,0) to (100,0) the midpoint is (50,0), and a displacement of (0,20)
			// moves the center to (50,-20), bending the path. RandX and RandY stay zero unless
			// set.
			center = (transform.localPosition + sunset.localPosition) * 0.5f;
			
			// make a rondom displacement so that items appear to travel along different "paths"
			centerPy=new Vector3(Random.Range(RandX.x,RandX.y),Random.Range(RandY.x,RandY.y),0);
			center -= centerPy;
			this.func = func;
			startTime = Time.time;
			startMove = true;
		}

		public Vector2 randX{
			set{
				RandX = value;
			}
		}
		public Vector2 randY{
			set{
				RandY = value;
			}

		}
		public float time{
			set{
				journeyTime = value;
			}
		}
	}
}
