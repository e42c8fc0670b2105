/*
 * A failure popup with a description and a confirm button; Init does nothing.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl.NCristalShop.NPopup
{
	public class ItemBuyFail : MonoBehaviour
	{
		public CUIButton BtnConfirm;
		public CUIText TextDescription;

		public void Init()
		{		
		}
	}
}
