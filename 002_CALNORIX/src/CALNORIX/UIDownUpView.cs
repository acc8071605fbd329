/*
 * Keeps a scrolling NGUI list that grows downward, adding items to a UITable inside a UIPanel
 * scroll view and springing the panel to the bottom while auto jump is on. AddItem only queues an
 * item; LateUpdate adds up the heights, repositions the table, recounts its height and jumps. A
 * drag turns auto jump off, and when the drag finishes the next LateUpdate turns it back on if the
 * view is within 15 units of the bottom.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CALNORIX
{
    public class UIDownUpView : MonoBehaviour
    {
        /// <summary>
        /// 引用自UIPanel
        /// </summary>
        private UIPanel m_panel;
        /// <summary>
        /// 利用table自动的排布
        /// </summary>
        private UITable m_table;
        private UIScrollView m_scrollview;
        /// <summary>
        /// 已添加的物体列表
        /// </summary>
        private List<Transform> m_datalist;
        private int max_count = 20;
        private float timer = 0;
        private float fresh_delta_time = 1f;
        private float start_h = 0;
        private float bottom_h = 0;
        private float table_height = 0;
        // 是否正在添加物体
        private bool is_add_item = false;
        private int id = 0;
        // 记录这帧新刷新出来的物体队列
        private List<Transform> cur_item_list = new List<Transform>();
        // ScrollView是否自动跳转到队列最后一个
        private bool is_auto_jump = true;
        // 是否需要重新刷新
        private bool is_reposition = false;

        // 如果超出了范围（比如小于0，大于离底部的最大偏移范围），会回弹到范围之内，
        // 但如果跳转到范围外的地方，就不会回弹。这时候如果再Drag，原来不是（0， ~）的会变成（0，；~）。所以这个变量用处是：
        // 再次进入drag时，看看被取消的范围是否已经回弹。如果没有，就把clipOffset置为这个id原本选择的范围。
        private bool is_cancel_drag = false;
        void Awake()
        {
            InitView();
        }

        /// <summary>
        /// Requires a child named Table with a UITable and a UIScrollView on the same object; the
        /// table's top-left is placed 5 units inside the panel's left edge at its top.
        /// </summary>
        public void InitView()
        {
            m_panel = gameObject.GetComponent<UIPanel>();
            m_table = m_panel.transform.Find("Table").GetComponent<UITable>();
            m_table.pivot = UIWidget.Pivot.TopLeft;
            start_h = m_panel.height / 2;
            bottom_h = -start_h;
            // 设置table的物体的出生地
            m_table.transform.localPosition = new Vector3(-m_panel.width / 2+5, start_h, 0);
            m_datalist = new List<Transform>();
            table_height = 0;
            timer = 0;
            id = 0;
            m_scrollview = gameObject.GetComponent<UIScrollView>();
            m_scrollview.dragEffect = UIScrollView.DragEffect.Momentum;
            // The handlers are assigned, not added, so any earlier drag callbacks on this scroll
            // view are replaced.
            m_scrollview.onDragStarted = () => {
                SetAutoJump(false);
            };
            m_scrollview.onDragFinished = () => {
                CheckIsBottom();
            };
        }

        // 外面有需求
        public void SetAutoJump(bool b)
        {
            is_auto_jump = b;
        }

        // 检查是否是位于底部，如果是，自动开启autojump
        private void CheckIsBottom()
        {
            // Only sets a flag; the bottom test runs in the next LateUpdate after UpdatePosition.
            is_cancel_drag = true;
            m_scrollview.UpdatePosition();
        }

        private void Update()
        {
            if (m_table != null)
            {
                
            }
        }

        /// <summary>
        /// 每帧计数增加物体的个数，需要比较晚执行这个函数，重排物体之后刷新位置才会正确
        /// </summary>
        private void LateUpdate()
        {
            if (is_add_item)
            {
                foreach (var t in cur_item_list)
                {
                    // The +3 gap per item is provisional, because is_reposition is set and the
                    // recount later in this LateUpdate replaces the total without gaps.
                    table_height += t.GetComponent<UIWidget>().height + 3;
                }
                is_add_item = false;
                is_reposition = true;
                cur_item_list = new List<Transform>();
            }

            if (is_cancel_drag)
            {
                // clipOffset.y becomes more negative the further the view scrolls down: a 700
                // table in a 400 panel gives diff 300, and an offset of -290 is below -285, so
                // auto jump comes back on.
                float diff = table_height - m_panel.height;
                if (m_panel.clipOffset.y < -diff + 15)
                {
                    SetAutoJump(true);
                    is_reposition = true;
                }
                is_cancel_drag = false;
            }

            if (is_reposition)
            {
                // Heights are recounted from the table's children after Reposition, so removed or
                // resized items are reflected.
                m_table.Reposition();
                List<Transform> children = m_table.GetChildList();
                table_height = 0;
                foreach (var item in children)
                {
                    table_height += item.GetComponent<UIWidget>().height;
                }
                JumpTopBottom();
                is_reposition = false;
            }
        }

        public void AddItem(Transform item)
        {
            m_datalist.Add(item);
            // Shifts the new item far below the table, a further unit lower for each added item,
            // until the table repositions it in LateUpdate.
            item.localPosition -= new Vector3(0, 9999999+id, 0);
            id++;
            cur_item_list.Add(item);
            is_add_item = true;
        }

        // 滚动的页面，如果自动跳转，就跳转到最下面
        private void JumpTopBottom()
        {

            // No jump when auto jump is off or the content is shorter than the panel.
            if (!is_auto_jump || table_height < m_panel.height)
            {
                return;
            }
            // 第n个物体的顶部 - 底部 表示 第n个物体已经偏移了多少距离  
            // height - panel.height 表示最底部偏移的距离  
            float diff = table_height - m_panel.height;
            // Springs the panel to local y = diff at strength 10, for example 300 for a 700 table
            // in a 400 panel.
            SpringPanel.Begin(m_panel.gameObject, new Vector3(m_panel.transform.localPosition.x, diff), 10);
        }

        // 设置视窗中最大物体的数量
        public void SetMaxNum(int max_num)
        {
            max_count = max_num;
        }

        public void Clear()
        {
            // Only replaces the tracking list; the table's child objects are left in place.
            m_datalist = new List<Transform>();
        }

        public void Reposition()
        {
            // The actual reposition and jump happen in the next LateUpdate.
            is_reposition = true;
        }
    }
}
