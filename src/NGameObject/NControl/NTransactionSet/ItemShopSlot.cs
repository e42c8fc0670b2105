/*
 * ListItem slot for a shop item with icon, count, selection mark and unavailable mark. Clear
 * blanks those four, and SetActive swaps EnableSet and DisableSet, changing each only when its
 * activeInHierarchy differs from the target.
 */
namespace NGameObject.NControl.NTransactionSet {
	using UnityEngine;

	using UIBase.NComponent;
	using UIBase.NObject;

	public class ItemShopSlot : ListItem {
		public CUISprite ItemIcon;
		public CUIText ItemCount;
		public GameObject EnableSet;
		public GameObject DisableSet;
		public GameObject SelectMark;			// 선택 표시
		public GameObject ImpossibleMark;	// 레벨, 모험랭크 제한 때문에 살 수 없는 아이템인지 표시

		protected override void Awake() {
			base.Awake();
		}

		public override void Clear() {
			ItemIcon.Clear();
			ItemCount.SetText(string.Empty);
			SelectMark.SetActive(false);
			ImpossibleMark.SetActive(false);
		}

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
