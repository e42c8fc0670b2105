/*
 * Ability list row with a label and an option text. SetLabelOption fills both, and ChangeItemSize
 * sizes the row by the label's height only, keeping the row's width.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// LabelOption
	public class LabelOption : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUIText TextLabel;
		public UIBase.NComponent.CUIText TextOption;

		#endregion



		#region 생성 & 파괴

		public LabelOption() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.LabelOption;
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

		// 타이틀 & 옵션 설정
		public void SetLabelOption( string label, string text ) {
			// Each text is narrowed to width 10, keeping its height, before its new text is set.
			TextLabel.Label.SetDimensions( 10, TextLabel.Label.height );
			TextLabel.SetText( label, true );

			TextOption.Label.SetDimensions( 10, TextOption.Label.height );
			TextOption.SetText( text, true );
		}

		#endregion

		#endregion
	}
}
