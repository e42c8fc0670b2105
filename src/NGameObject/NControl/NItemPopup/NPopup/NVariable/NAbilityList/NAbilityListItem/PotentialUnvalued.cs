/*
 * Ability list row for a potential that has not been valued yet. SetPotentialUnvalued writes the
 * label, and ChangeItemSize keeps the row's width while setting its height to that label's height.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// PotentialUnvalued
	public class PotentialUnvalued : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUIText TextLabel;

		#endregion



		#region 생성 & 파괴

		public PotentialUnvalued() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.PotentialUnvalued;
		}

		#endregion



		#region 아이템 크기 갱신

		// 아이템 크기 변경
		public override void ChangeItemSize( UIBase.NComponent.NList.ListItem item ) {
			item.Size = new UnityEngine.Vector2( item.Size.x, TextLabel.Label.height );
		}

		#endregion

		#endregion



		#region 로직

		#region 내용 설정

		// 어빌리티 잠재능력 미감정 설정
		public void SetPotentialUnvalued( string label ) {
			// Unlike LabelOption, the width is not reset before the text is set.
			TextLabel.SetText( label, true );
		}

		#endregion

		#endregion
	}
}
