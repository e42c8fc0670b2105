/*
 * Cost box for a single cost: a sprite icon and an amount text.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NCostBox {		// Single
	public class Single : MonoBehaviour {
		#region 변수

		public CUISprite CostIcon;
		public CUIText TextCost;

		#endregion
	}
}
