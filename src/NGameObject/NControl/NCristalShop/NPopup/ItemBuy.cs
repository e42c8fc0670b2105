/*
 * A buy popup with a price notice and two buttons; Init resets the price text to 0.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl.NCristalShop.NPopup
{
	public class ItemBuy : MonoBehaviour 
	{
		public CUIText TextPriceNotice;
		public CUIButton BtnCancel;
		public CUIButton BtnConfirm;

		public void Init()
		{
			TextPriceNotice.SetText(0L);
		}
	}
}
