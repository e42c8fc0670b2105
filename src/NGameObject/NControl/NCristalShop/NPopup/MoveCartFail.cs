/*
 * A popup with one confirm button; its Init does nothing.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl.NCristalShop.NPopup
{
	public class MoveCartFail : MonoBehaviour
	{
		public CUIButton BtnConfirm;

		public void Init()
		{		
		}
	}
}
