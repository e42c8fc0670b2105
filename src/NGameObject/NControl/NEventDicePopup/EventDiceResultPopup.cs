/*
 * Holds a dice result popup's item icon and name, its close and OK buttons, and a scale tween.
 */
using UnityEngine;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEventDicePopup
{
	public class EventDiceResultPopup : MonoBehaviour
	{
		public UBNC.CUIItemIcon ItemIcon;
		public UBNC.CUIText ItemName;
		public UBNC.CUIButton CloseButton;
		public UBNC.CUIButton OKButton;
		public TweenScale Tweener;
	}
}
