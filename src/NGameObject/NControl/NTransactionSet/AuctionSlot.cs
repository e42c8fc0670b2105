/*
 * ListItem slot holding icon, grade, count, one- or two-line ability, starforce, destroyed and
 * label widgets; Clear blanks or hides them for reuse, and SetActive swaps EnableSet and
 * DisableSet.
 */
namespace NGameObject.NControl.NTransactionSet {
	using UnityEngine;
	using System.Collections.Generic;

	using UIBase.NComponent;
	using UIBase.NObject;

	public class AuctionSlot : ListItem {
		public CUISprite ItemIcon;
		public CUISprite Grade;
		public CUISprite SellImpossibleItem;

		public CUIText ItemCount;

		// 한 줄
		public CUIText AbilitySingle;
		public CUISprite AbilitySingleIcon;

		// 두 줄
		public GameObject AbilityDouble;
		public List<CUIText> AbilityDoubleTextList;
		public List<CUISprite> AbilityDoubleIconList;

		public GameObject EnableSet;
		public GameObject DisableSet;

		// 강화 수치
		public GameObject StarforceSet;
		public CUIText starforceUpgradeCount;

		public GameObject DestoryItem;

		public CUIItemIcon Label;

		protected override void Awake() {
			base.Awake();
		}

		public override void Clear() {
			ItemIcon.Clear();
			ItemCount.SetText(string.Empty);
			Grade.Disable();
			DisableSet.SetActive(false);
			StarforceSet.SetActive(false);
			AbilitySingle.Disable();
			AbilityDouble.SetActive(false);
			DestoryItem.SetActive(false);
			Label.Disable();
		}

		/// <summary>
		/// True turns EnableSet on and DisableSet off, false the reverse; each set changes only
		/// when its activeInHierarchy differs from the target, so under an inactive parent a set
		/// reads inactive and is not switched off.
		/// </summary>
		public void SetActive(bool isActive) {
			bool isChange = !isActive;
			if (isChange == EnableSet.activeInHierarchy) {
				EnableSet.SetActive( isActive );
			}

			isChange = isActive;
			if (isChange == DisableSet.activeInHierarchy) {
				DisableSet.SetActive( !isActive );
			}
		}
	}
}
