/*
 * A chat label with emotion objects inside its text. Lua sets the text with marks in it, hands over
 * one child object per mark (AddELabelChild), then calls ShowEmotionLabel: each mark is replaced by
 * enough spaces to leave room for its child's widgets (the room starts a new line when it does not fit
 * on the current one), the new text is set, and each child is centred over its room. Positions are in
 * the label's space. GetLastPos answers where the printed text ends (middle of the last line).
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace WelveZo
{
    [RequireComponent(typeof(UILabel))]
    public class UIEmotionLabel : MonoBehaviour
    {
        private UILabel label;
        private List<EmotionMarkGo> marks = new List<EmotionMarkGo>();
        private List<EmotionData> emotions = new List<EmotionData>();

        private UILabel Label
        {
            get
            {
                if (label == null)
                {
                    label = GetComponent<UILabel>();
                }
                return label;
            }
        }

        /// <summary>
        /// Takes the child for the first occurrence of the mark that no other child has taken, and
        /// returns that occurrence's index in the text; -1 (child not taken) when there is none.
        /// </summary>
        public int AddELabelChild(string childmark, GameObject child)
        {
            if (string.IsNullOrEmpty(childmark) || child == null)
            {
                return -1;
            }

            string text = Label.text;
            int index = text.IndexOf(childmark, StringComparison.Ordinal);
            while (index >= 0 && IsTaken(index, childmark.Length))
            {
                index = text.IndexOf(childmark, index + 1, StringComparison.Ordinal);
            }
            if (index < 0)
            {
                return -1;
            }

            child.transform.SetParent(transform, false);
            EmotionMarkGo mark = new EmotionMarkGo();
            mark.child_mark = childmark;
            mark.go = child;
            mark.str_index = index;
            marks.Add(mark);
            return index;
        }

        private bool IsTaken(int index, int length)
        {
            foreach (EmotionMarkGo m in marks)
            {
                if (index < m.str_index + m.child_mark.Length && m.str_index < index + length)
                {
                    return true;
                }
            }
            return false;
        }

        public void ShowEmotionLabel()
        {
            UILabel lb = Label;
            string text = lb.text;
            marks.Sort((a, b) => a.str_index.CompareTo(b.str_index));
            emotions.Clear();

            lb.UpdateNGUIText();
            float space = NGUIText.CalculatePrintedSize(" ").x;
            StringBuilder final = new StringBuilder();
            int cursor = 0;
            foreach (EmotionMarkGo m in marks)
            {
                final.Append(text, cursor, m.str_index - cursor);

                EmotionData data = new EmotionData();
                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(m.go.transform);
                data.start_index = m.str_index;
                data.end_index = m.str_index + m.child_mark.Length;
                data.widget_width = bounds.size.x;
                data.widget_hight = bounds.size.y;
                data.go = m.go;

                // n spaces are n * space + (n - 1) * spacingX wide.
                int count = Mathf.Max(1, Mathf.CeilToInt((data.widget_width + NGUIText.spacingX) / (space + NGUIText.spacingX)));
                float room = count * space + (count - 1) * NGUIText.spacingX;
                m.new_mark = new string(' ', count);

                List<string> lines = WrapLines(final.ToString());
                float x = NGUIText.CalculatePrintedSize(lines[lines.Count - 1]).x;
                if (x > 0)
                {
                    x += NGUIText.spacingX;
                    if (x + room > NGUIText.regionWidth)
                    {
                        final.Append('\n');
                        lines.Add(string.Empty);
                        x = 0;
                    }
                }
                data.line_index = lines.Count - 1;
                data.final_index = final.Length;
                data.pos = new Vector3(x + room / 2f - bounds.center.x, -bounds.center.y, 0f);

                final.Append(m.new_mark);
                cursor = data.end_index;
                emotions.Add(data);
            }
            final.Append(text, cursor, text.Length - cursor);
            lb.text = final.ToString();
            marks.Clear();

            // The label may have resized to the new text: place the children from its top-left corner.
            lb.UpdateNGUIText();
            Vector3 topLeft = lb.localCorners[1];
            foreach (EmotionData data in emotions)
            {
                data.pos = new Vector3(topLeft.x + data.pos.x, topLeft.y - data.line_index * NGUIText.finalLineHeight - NGUIText.fontSize / 2f + data.pos.y, 0f);
                data.go.transform.localPosition = data.pos;
            }
        }

        /// <summary>The printed lines of the text with the settings UpdateNGUIText set.</summary>
        private static List<string> WrapLines(string text)
        {
            string wrapped;
            NGUIText.WrapText(text, out wrapped);
            return new List<string>(wrapped.Split('\n'));
        }

        public Vector3 GetLastPos()
        {
            UILabel lb = Label;
            lb.UpdateNGUIText();
            List<string> lines = WrapLines(lb.text);
            Vector3 topLeft = lb.localCorners[1];
            float x = NGUIText.CalculatePrintedSize(lines[lines.Count - 1]).x;
            return new Vector3(topLeft.x + x, topLeft.y - (lines.Count - 1) * NGUIText.finalLineHeight - NGUIText.fontSize / 2f, 0f);
        }
    }
}
