/*
 * Builds a line of mixed content by parenting widgets under an NGUI UITable and laying the table
 * out again after each addition. Consecutive labels with the same font size merge into one label
 * using colour tags. Other widgets are appended as they are.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace WelveZo
{
	[RequireComponent(typeof(UITable))]
	public class UIRichLabel : MonoBehaviour 
    {
		private List<UIWidget> m_Widgets = new List<UIWidget>();

		public int depth;

		private Transform m_Tran;
		private UITable table; 

		private void Awake()
        {
			m_Tran = transform;
			table = GetComponent<UITable>();
			table.pivot = UIWidget.Pivot.Center;
			table.cellAlignment = UIWidget.Pivot.Bottom;
			table.hideInactive = false;
			// Up to 99 elements share a row, bottom-aligned, before the table wraps.
			table.columns = 99;
		}


		public void ClearElement()
        {
			for(int i=0;i!=m_Widgets.Count;++i)
            {
				// Destroys every tracked widget's object, including labels created here. New names
				// restart from "0" afterwards because they come from the list count.
				UnityEngine.Object.Destroy(m_Widgets[i].gameObject);
			}
			m_Widgets.Clear();
		}

		public void PushBackElement(UIWidget widget)
        {
			GameObject go = widget.gameObject;
            go.name = m_Widgets.Count.ToString();

            Transform t = go.transform;
			t.parent = m_Tran;

			m_Widgets.Add (widget);
			table.Reposition();
		}

		public void PushBackLabel(string text,Color color,int size)
        {
			if (m_Widgets.Count != 0)
            {
				UIWidget w = m_Widgets[m_Widgets.Count - 1];
				// Merging needs the exact UILabel type and the same size. "Hp:" in red, then "100"
				// in green, both size 20, become one label "Hp:[00FF00]100".
				if (w.GetType() == typeof(UILabel) && ((UILabel)w).fontSize == size)
                {
					UILabel label = w as UILabel;
                    label.text = Tools.formatString("{0}{1}{2}", label.text, Tools.ColorToBBCode(color), text);
					table.Reposition ();
					return;
				}
			}

            GameObject go = new GameObject(m_Widgets.Count.ToString());
            Transform t = go.transform;
            t.parent = m_Tran;
			UILabel newLabel = go.AddComponent<UILabel>();

            if (s_Font != null)
            {
				newLabel.trueTypeFont = s_Font;
			}
            newLabel.overflowMethod = UILabel.Overflow.ResizeFreely;
            newLabel.color = color;
            newLabel.fontSize = size;
            // Offset by 10000 from this component's depth field.
            newLabel.depth = this.depth + 10000;
            newLabel.text = text;

			m_Widgets.Add(newLabel);

            table.Reposition();
		}

		static Font s_Font = null;

	}
}
