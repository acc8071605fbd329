/*
 * Animates an NGUI sprite frame by frame by setting spriteName to anim_name followed by a 1-based
 * index every time_span seconds. After pic_num frames it either starts again from 1 or destroys
 * its GameObject.
 */
using UnityEngine;

namespace CALNORIX
{
    public class SpriteAnimTool : MonoBehaviour
    {
        public string anim_name = string.Empty;
        public int pic_num;
        public float time_span = 0.1f;
        // 如果是一次性的动画，播放一次后销毁
        public bool isLoop = true;
        private UISprite sp;
        private float timer = 0;
        /// <summary>
        /// Next frame number, 1-based, so frames run 1 through pic_num.
        /// </summary>
        private int cur_idx = 1;

        private void Start()
        {
            sp = gameObject.GetComponent<UISprite>();
        }

        private void Update()
        {
            // Stops without a UISprite, or once a one-shot animation is finished.
            if (sp == null || (cur_idx > pic_num && !isLoop))
            {
                return;
            }
            timer += Time.deltaTime;
            // The timer is reset to zero rather than reduced, so time beyond time_span is dropped
            // and frames never catch up after a slow frame.
            if (timer >= time_span)
            {
                timer = 0;

                // anim_name run with cur_idx 3 gives the sprite name run3.
                sp.spriteName = anim_name + cur_idx;
                sp.MakePixelPerfect();
                cur_idx++;
                if (cur_idx > pic_num)
                {
                    if (isLoop)
                    {
                        cur_idx = 1;
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// If the new frame count is below the current index, playback restarts at frame 1.
        /// </summary>
        public void SetSpriteNameAndNum(string name, int picnum)
		{
            anim_name = name;
            pic_num = picnum;
            if (cur_idx > pic_num)
            {
                cur_idx = 1;
            }
		}
    }

}
