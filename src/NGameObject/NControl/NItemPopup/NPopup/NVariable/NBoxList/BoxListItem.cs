/*
 * Box-contents list row holding inspector references only. They cover the icon, count, name,
 * period, level, grade, upgrade text, a detail button, and single- or double-ability displays with
 * their texts and icons.
 */
using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NBoxList {		// BoxListItem
	public class BoxListItem : UIListItem {
		#region 변수

		public CUIItemIcon Icon;

		public CUIText TextCount;
		public CUIText TextName;
		public CUIText TextPeriod;
		public CUIText TextLevel;

		public CUIButton BtnDetail;

		public CUISprite SpriteGrade;

		public CUIText TextUpgrade;
		public CUIText TextAbilitySingle;
		public CUISprite SpriteAbilitySingleIcon;
		public GameObject SpriteAbilityDouble;

		public List<CUIText> AbilityDoubleTextList;
		public List<CUISprite> AbilityDoubleIconList;

		#endregion
	}
}
