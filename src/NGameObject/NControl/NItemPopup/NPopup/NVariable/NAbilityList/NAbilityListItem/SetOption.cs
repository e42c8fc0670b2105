/*
 * Ability list row for an item set. SetSetOption wires the button's handler, sets the icon sprite,
 * the label and the description, and places the icon just after the label's end. ChangeItemSize
 * sizes the row by the label's height, keeping its width.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// SetOption
	public class SetOption : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUISprite Icon;
		public UIBase.NComponent.CUIText TextLabel;
		public UIBase.NComponent.CUIText TextOption;
		public UIBase.NComponent.CUIButton BtnOpenSetItemPopup;

		#endregion



		#region 생성 & 파괴

		public SetOption() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.SetOption;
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

		public void SetSetOption( NBase.NObject.IHandler buttonHandler, string iconName, string label, string description ) {
			#region 설정

			// 핸들러 설정
			BtnOpenSetItemPopup.Handler = buttonHandler;

			// 아이콘 설정
			Icon.SetSprite( iconName, false );

			// 세트 명칭 설정
			TextLabel.SetText( label, true );

			// Icon 위치 설정
			UnityEngine.Vector3 localPosition = TextLabel.transform.localPosition;
			// The label width is read after its text is set. The icon lands 10 units past the
			// label's end and keeps the label's y and z; for example, a label at x=20 with width
			// 120 gives the icon x=150.
			localPosition.x += ( TextLabel.Label.width + 10 );
			Icon.transform.localPosition = localPosition;

			// 내용 설정
			TextOption.SetText( description, true );

			#endregion
		}

		#endregion

		#endregion
	}
}
