/*
 * A popup with cancel and confirm buttons; its Init does nothing.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl.NCristalShop.NPopup
{
	public class CristalNotEnough : MonoBehaviour 
	{
		public CUIButton BtnCancel;
		public CUIButton BtnConfirm;

		public void Init()
		{
		}
	}
}
