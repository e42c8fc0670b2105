/*
 * Holds cancel, confirm and close buttons and a cost text, with no logic.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NSkillPopup
{
	public class ResetPopup : MonoBehaviour 
	{
		public CUIButton BtnCancel;
		public CUIButton BtnConfirm;
		public CUIButton BtnClose;
		public CUIText TextCost;
    }
}
