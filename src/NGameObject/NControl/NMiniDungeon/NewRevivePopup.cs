/*
 * Revive popup that shows how many buff freezer items the user holds. Open shows the popup and
 * reads that item's stack count from the bag's sort tree. Close resets the text to 0 and hides the
 * popup.
 */
using NGameObject.NObject;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMiniDungeon
{
	public class NewRevivePopup : MonoBehaviour
	{
		public CUIButton BtnConfirm;

		/// <summary>
		/// 보유 인벤토리에 있는 경험치 버프 아이템 개수
		/// </summary>
		public CUIText TextBuffFreezerItemCount;

		/// <summary>
		/// 비활성화 상태일때의 인벤 버프 숯가마 사용 버튼
		/// </summary>
		public CUIButton BuffFreezerItemUseButton;

		public GameObject CheckIconObject;

		public void Open()
		{
			gameObject.SetActive(true);

			// The count stays 0 when there is no flyweight for the item or the bag holds none of
			// it.
			int count = 0;

			BinaryFlyweight buffFreezerBinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BuffFreezerBinaryFlyweight;

			if(buffFreezerBinaryFlyweight != null)
			{
				Logic.NFeature.NProperty.Bag.Sort sort = null;

				if(Logic.Static.Entity.User.Bag.SortTree.TryGetValue(buffFreezerBinaryFlyweight, out sort) == true)
				{
					count = sort.StackCount;
				}
			}

			TextBuffFreezerItemCount.SetText(count);
		}

		public void Close()
		{
			TextBuffFreezerItemCount.SetText(0);
			gameObject.SetActive(false);
		}
	}
}
