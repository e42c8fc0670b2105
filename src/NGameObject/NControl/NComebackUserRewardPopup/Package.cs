/*
 * Shows a comeback user reward package. Open binds the confirm handler, looks up the ComebackUser
 * entry by table index and fills the ItemList slots in order from rewards keyed 1, 2, 3 and so on.
 */
using System.Collections.Generic;
using UIBase.NComponent;
using UnityEngine;
using Logic.NTable.NDynamic;
using NGameObject.NControl.NComebackUserRewardPopup.NItem;

namespace NGameObject.NControl.NComebackUserRewardPopup
{
	public class Package : MonoBehaviour
	{
		public GameObject Green;
		public GameObject Blue;

		public List<Item> ItemList;

		public CUIButton ConfirmButton;

		public void Open(NBase.NObject.IHandler handler, uint tableIndex)
		{
			this.gameObject.SetActive(true);

			ConfirmButton.Handler = handler;
			ComebackUser comeback;
			// The handler is bound before this lookup, so a missing entry still leaves the confirm
			// button bound, with the slots unfilled.
			if (!Logic.NTable.NDynamic.Static.Instance.ComebackUserContainer.Tree.TryGetValue(tableIndex, out comeback))
			{
				return;
			}

			SetBackgroundColor(comeback.Type);

			int count = 1;
			foreach (var item in ItemList)
			{
				ComebackUser.Reward reward;
				// count advances even on a miss, so slot n always maps to reward key n, and a gap
				// leaves that slot as it was.
				if (!comeback.RewardTree.TryGetValue(count++, out reward))
				{
					continue;
				}
				item.SetSlot(reward);
			}
		}

		public void SetBackgroundColor(ComebackUser.EType type)
		{
			this.Green.SetActive(true);
			this.Blue.SetActive(false);
		}

	}
}
