/*
 * ListItem slot for one bag item, holding icon, grade, count, upgrade, ability, potential, label
 * and status marks. Clear blanks or hides them for reuse, and SetActive swaps EnableSet and
 * DisableSet.
 */
namespace NGameObject.NControl.NTransactionSet {
	using UnityEngine;
	using System.Collections.Generic;

	using UIBase.NComponent;
	using UIBase.NObject;

	public class BagSlot : ListItem {
		public CUISprite ItemIcon;
		public CUISprite Grade;
		public CUIText ItemCount;
		public CUISprite LightDeco;
		public CUIText Upgrade;

		// 한 줄
		public CUIText AbilitySingle;
		public CUISprite AbilitySingleIcon;

		// 잠재능력
		public CUISprite Potential;

		// 라벨
		public CUIItemIcon Label;

		// 두 줄
		public GameObject	AbilityDouble;
		public List<CUIText> AbilityDoubleTextList;
		public List<CUISprite> AbilityDoubleIconList;

		public GameObject EnableSet;
		public GameObject DisableSet;

		public GameObject SelectMark; // 선택 표시
		public GameObject ImpossibleMarkRed; // 판매 불가 표시 (거래소에서는 무조건 이거 씀)
		public GameObject ImpossibleMarkBlack;
		public GameObject VirtualMark;
		public GameObject NewFlag;
		public GameObject UpgradeDestroyed; // 강화시 파괴된 아이템 인가
		public GameObject ExpiredMark; // 기한 만료된 아이템
		public GameObject AbilityJewel;

		protected override void Awake() {
			base.Awake();
		}

		/// <summary>
		/// Leaves LightDeco, EnableSet and DisableSet as they are, and hides AbilityDouble as a
		/// whole rather than each text and icon in its lists.
		/// </summary>
		public override void Clear() {
			ItemIcon.Clear();
			Grade.Disable();
			ItemCount.SetText(string.Empty);
			SelectMark.SetActive(false);
			ImpossibleMarkRed.SetActive(false);
			ImpossibleMarkBlack.SetActive(false);
			VirtualMark.SetActive(false);
			NewFlag.SetActive(false);
			Upgrade.Disable();
			AbilitySingle.Disable();
			AbilityDouble.SetActive(false);
			UpgradeDestroyed.SetActive( false );
			ExpiredMark.SetActive( false );
			Potential.Disable();
			Label.Disable();
			AbilityJewel.SetActive(false);
		}

		/// <summary>
		/// Same switch as AuctionSlot: each set changes only when its activeInHierarchy differs
		/// from the target, so under an inactive parent a set is not turned off.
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
