/*
 * LuaBehaviour subclass whose Start only runs the base Start.
 */
using UnityEngine;
using LuaInterface;

namespace CALNORIX
{
	public class LuaViewBehaviour : LuaBehaviour
	{
		public LuaViewBehaviour ()
		{
			
		}
			
		protected override void Start ()
		{
			base.Start();
		}

	}
}
