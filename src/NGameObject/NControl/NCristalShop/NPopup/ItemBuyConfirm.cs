/*
 * A confirmation popup that lists items; Init destroys each row's game object and then empties the
 * list so that it can be filled again.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl.NCristalShop.NPopup
{
	public class ItemBuyConfirm : MonoBehaviour 
	{
		public CUIListNew ConfirmItemList;
		public CUIButton BtnConfirm;

		public void Init()
		{
			for(int i = 0; i < ConfirmItemList.ListItem.Count; i++)
			{
				UIBase.NComponent.NList.ListItem listItem = ConfirmItemList.ListItem[i];
				Destroy(listItem.Item.gameObject);
			}

			ConfirmItemList.ListItem.Clear();
		}
	}
}
