/*
 * Single-text ability list row for an item period. SetLabelOptionPeriod writes the label, and
 * ChangeItemSize keeps the row's width while setting its height to that label's height.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// LabelOptionPeriod
	public class LabelOptionPeriod : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUIText TextLabel;

		#endregion



		#region 생성 & 파괴

		public LabelOptionPeriod() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.LabelOptionPeriod;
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

		// 아이템 기간 설정
		public void SetLabelOptionPeriod( string label ) {
			// Unlike LabelOption, the label's width is not reset to 10 before the text is set.
			TextLabel.SetText( label, false );
		}

		#endregion

		#endregion
	}
}
