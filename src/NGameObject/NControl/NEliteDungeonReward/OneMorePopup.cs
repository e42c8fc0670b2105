/*
 * Holds the cost label and the cancel and confirm buttons of a popup; it has no logic.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NEliteDungeonReward
{
	public class OneMorePopup : MonoBehaviour
	{
		public CUIText TextCost;
		public CUIButton BtnCancel;
		public CUIButton BtnConfirm;
	}
}
