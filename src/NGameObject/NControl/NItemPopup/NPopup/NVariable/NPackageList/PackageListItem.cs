/*
 * Package list row holding inspector references for the default and selected box looks, item icon,
 * grade, stack count, name, bonus marker, cost, period and a detail button.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NPackageList {		// PackageListItem
	public class PackageListItem : UIListItem {
		#region 변수

		public GameObject DefaultBoxObject;
		public GameObject SelectedBoxObject;

		public CUISprite ItemIcon;
		public CUISprite ItemGrade;
		public CUIText TextStackCount;

		public CUIText TextName;
		public GameObject BonusObject;
		public CUIText TextCost;
		public CUIText TextPeriod;

		public CUIButton BtnDetail;

		#endregion
	}
}
