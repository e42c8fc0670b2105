/*
 * Holds a paged quick-slot registration popup. Initialize indexes SlotList by each slot's Offset
 * into slotTree and shows page 0. MoveLeft and MoveRight step CurrentPage with wrap-around through
 * UpdatePage, which activates only the PageList entry at that index. SlotTree stays empty until
 * Initialize runs.
 */
using System.Collections.Generic;

namespace NGameObject.NControl
{
	using Logic;
	using UIBase.NComponent;
	using UnityEngine;

	public class ItemQuickSlotRegistPopup : IControl
	{
		public CUIButton BtnClose;
		public CUIButton BtnEdit;
		public CUIButton BtnLeft;
		public CUIButton BtnRight;
		public List<NItemQuickSlotRegistPopup.Slot> SlotList;
		public List<GameObject> PageList;
		private int CurrentPage;

		/// <summary>
		/// Keyed by slot Offset. A duplicate Offset trips the assert in Initialize, and
		/// Dictionary.Add would throw on it in any case.
		/// </summary>
		private Dictionary<byte, NItemQuickSlotRegistPopup.Slot> slotTree = new Dictionary<byte, NItemQuickSlotRegistPopup.Slot>();

		public Dictionary<byte, NItemQuickSlotRegistPopup.Slot> SlotTree
		{
			get { return slotTree; }
		}

		public override void SetBackButton()
		{
			StackBackButton.Push(BtnClose);
		}

		/// <summary>
		/// A page outside the list hides every page but is still stored as CurrentPage.
		/// </summary>
		public void UpdatePage(int page)
		{
			int i = 0;
			foreach(GameObject obj in PageList)
			{
				if(i == page)
				{
					obj.SetActive(true);
				}
				else
				{
					obj.SetActive(false);
				}
				++i;
			}

			CurrentPage = page;
		}

		public void Initialize()
		{
			// Clearing first lets Initialize be called again without duplicate-key failures from
			// the previous run.
			slotTree.Clear();
			foreach (NItemQuickSlotRegistPopup.Slot slot in SlotList)
			{
				Swift.Infra.Trace.Assert(!slotTree.ContainsKey(slot.Offset));
				slotTree.Add(slot.Offset, slot);
			}

			UpdatePage(0);
		}

		public void MoveLeft()
		{
			// With 3 pages, moving left from page 0 gives -1, which wraps to page 2.
			int page = CurrentPage - 1;
			if(page < 0)
			{
				page = PageList.Count - 1;
			}

			UpdatePage(page);
		}

		public void MoveRight()
		{
			int page = CurrentPage + 1;
			// With 3 pages, moving right from page 2 gives 3, which exceeds the last index 2 and
			// wraps to page 0.
			if(page > PageList.Count - 1)
			{
				page = 0;
			}

			UpdatePage(page);
		}
	}
}
