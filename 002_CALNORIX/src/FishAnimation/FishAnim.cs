/*
 * Cycles a UISprite through the frames named type-1, type-2 and type-3, one frame every 0.17
 * seconds.
 */
using UnityEngine;

namespace FishAnimation
{
	public class FishAnim : MonoBehaviour
	{
		private static int pic_num = 3;
		private static float move_time = 0.17f;
		private float timer = 0;
		private UISprite sp;
		public int type = 1;
		private int cur_idx = 1;
		// Use this for initialization
		void Start()
		{
			sp = this.gameObject.GetComponent<UISprite>();
		}
	
		// Update is called once per frame
		void Update()
		{
			timer += Time.deltaTime;
			if (timer >= move_time)
			{
				sp.spriteName = type + "-" + cur_idx;
				// Example: cur_idx 3 gives 3 % 3 + 1 = 1, wrapping back to the first frame.
				cur_idx = cur_idx % pic_num + 1;
				timer = 0;
			}
		}
	}
}
