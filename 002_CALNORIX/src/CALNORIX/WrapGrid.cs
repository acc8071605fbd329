/*
 * A scroll list that reuses a few item objects for a long list: the items (this object's children)
 * stand itemSize apart along the scroll view's axis, downward or rightward, each named after the
 * data index it shows. When the view scrolls an item past one end of the band the items cover, the
 * item jumps to the other end and takes the index there (never below 0, nor from itemCount on when
 * itemCount is set); the move callbacks are then called so that Lua can refill the moved items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CALNORIX
{
    public class WrapGrid : MonoBehaviour
    {
        public int itemSize = 100;
        // Number of data items; 0 means the list has no end.
        public int itemCount = 0;

        private UIScrollView scrollView;
        private readonly List<Transform> items = new List<Transform>();
        private readonly List<int> indices = new List<int>();
        private readonly Dictionary<string, Action> moveCallbacks = new Dictionary<string, Action>();
        private Vector2 startClip;
        private Vector2 lastClip;
        private bool horizontal;

        public void InitGrid()
        {
            scrollView = GetComponentInParent<UIScrollView>();
            horizontal = scrollView.movement == UIScrollView.Movement.Horizontal;
            items.Clear();
            indices.Clear();
            for (int i = 0; i < transform.childCount; i++)
            {
                items.Add(transform.GetChild(i));
                indices.Add(0);
                Place(i, i);
            }
            scrollView.ResetPosition();
            startClip = lastClip = scrollView.panel.clipOffset;
        }

        /// <summary>
        /// Sets the callback called under this name after items moved (one name, one callback).
        /// </summary>
        public void SetOnMove(string name, Action callback)
        {
            moveCallbacks[name] = callback;
        }

        /// <summary>
        /// Scrolls the view to offset units past the start of the list, then moves the items.
        /// </summary>
        public void SetOffset(float offset)
        {
            if (scrollView == null)
            {
                return;
            }
            scrollView.DisableSpring();
            float delta = offset - Scrolled();
            scrollView.MoveRelative(horizontal ? new Vector3(-delta, 0f, 0f) : new Vector3(0f, delta, 0f));
            Wrap();
        }

        private float Scrolled()
        {
            Vector2 clip = scrollView.panel.clipOffset;
            return horizontal ? clip.x - startClip.x : startClip.y - clip.y;
        }

        private void Place(int i, int index)
        {
            Transform item = items[i];
            indices[i] = index;
            Vector3 p = item.localPosition;
            item.localPosition = horizontal ? new Vector3(index * itemSize, p.y, p.z) : new Vector3(p.x, -index * itemSize, p.z);
            item.name = index.ToString();
        }

        private void LateUpdate()
        {
            if (scrollView != null && scrollView.panel.clipOffset != lastClip)
            {
                Wrap();
            }
        }

        private void Wrap()
        {
            UIPanel panel = scrollView.panel;
            lastClip = panel.clipOffset;
            if (items.Count == 0 || itemSize <= 0)
            {
                return;
            }
            Vector4 clip = panel.finalClipRegion;
            float extent = itemSize * items.Count * 0.5f;
            bool moved = false;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] == null)
                {
                    continue;
                }
                Vector3 p = panel.transform.InverseTransformPoint(items[i].position);
                // Distance along the list from the view's centre (positive: further down the list).
                float distance = horizontal ? p.x - clip.x : clip.y - p.y;
                int steps = 0;
                while (distance + steps * extent * 2f < -extent && IsIndex(indices[i] + (steps + 1) * items.Count))
                {
                    steps++;
                }
                while (distance + steps * extent * 2f > extent && IsIndex(indices[i] + (steps - 1) * items.Count))
                {
                    steps--;
                }
                if (steps != 0)
                {
                    Place(i, indices[i] + steps * items.Count);
                    moved = true;
                }
            }
            if (moved)
            {
                foreach (Action callback in new List<Action>(moveCallbacks.Values))
                {
                    callback();
                }
            }
        }

        private bool IsIndex(int index)
        {
            return index >= 0 && (itemCount <= 0 || index < itemCount);
        }
    }
}
