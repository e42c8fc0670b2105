using System.Collections.Generic;

using UnityEngine;

namespace UIBase
{
	/// <summary>
	/// Stacks the raised windows: Raise puts a window's panels above every panel raised before it,
	/// and the topmost window that needs a background gets the InputBlocker's panel just beneath it.
	/// </summary>
	public class DepthManager : IManager
	{
		// Raised windows, bottom first, with whether each wants the background blocked.
		List<GameObject> raisedList = new List<GameObject>();
		List<bool> backgroundList = new List<bool>();

		public override void Initialize()
		{
			raisedList.Clear();
			backgroundList.Clear();
		}

		/// <summary>
		/// Forgets every raised window, as when a new scene starts, and hides the blocker.
		/// </summary>
		public override void Terminate()
		{
			Initialize();
			RefreshBackground();
		}

		public int GetTopPanelDepth()
		{
			int top = 0;
			foreach (GameObject go in raisedList)
			{
				if (null == go) continue;
				foreach (UIPanel panel in go.GetComponentsInChildren<UIPanel>(true))
				{
					if (panel.depth > top) top = panel.depth;
				}
			}
			return top;
		}

		public void Raise(GameObject target, bool isNeedBackground = true)
		{
			// A window that needs a background leaves one depth free for the blocker.
			int bottom = GetTopPanelDepth() + (isNeedBackground ? 2 : 1);
			UIPanel[] panels = target.GetComponentsInChildren<UIPanel>(true);

			// The panels keep their order inside the window; the lowest lands on bottom.
			int lowest = LowestDepth(panels);
			foreach (UIPanel panel in panels)
			{
				panel.depth = bottom + panel.depth - lowest;
			}

			raisedList.Add(target);
			backgroundList.Add(isNeedBackground);
			RefreshBackground();
		}

		public void Drop(GameObject target)
		{
			int index = raisedList.LastIndexOf(target);
			if (index < 0) return;

			raisedList.RemoveAt(index);
			backgroundList.RemoveAt(index);
			RefreshBackground();
		}

		static int LowestDepth(UIPanel[] panels)
		{
			int lowest = int.MaxValue;
			foreach (UIPanel panel in panels)
			{
				if (panel.depth < lowest) lowest = panel.depth;
			}
			return lowest;
		}

		/// <summary>
		/// Puts the blocker under the topmost raised window that needs a background, or hides it
		/// when none does.
		/// </summary>
		void RefreshBackground()
		{
			InputBlocker blocker = InputBlocker.Instance;
			if (null == blocker) return;

			for (int index = raisedList.Count - 1; index >= 0; --index)
			{
				if (false == backgroundList[index] || null == raisedList[index]) continue;

				int lowest = LowestDepth(raisedList[index].GetComponentsInChildren<UIPanel>(true));
				if (int.MaxValue == lowest) continue;

				blocker.SetPanelDepth(lowest - 1);
				blocker.SetActive(true);
				return;
			}
			blocker.SetActive(false);
		}
	}
}
