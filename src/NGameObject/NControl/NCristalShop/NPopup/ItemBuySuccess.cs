/*
 * A success popup with a description and a confirm button; Init sets EventItemCheck back to false.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl.NCristalShop.NPopup
{
	public class ItemBuySuccess : MonoBehaviour
	{
		public CUIButton BtnConfirm;
		public CUIText TextDescription;

		public bool EventItemCheck = false;
		public void Init()
		{
			EventItemCheck = false;
		}
	}
}
