/*
 * Ability list separator row with one text. SetSeparatorSet writes it, and ChangeItemSize keeps
 * the row's width while setting its height to the label's height.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// Separator
	public class Separator : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUIText TextLabel;

		#endregion



		#region 생성 & 파괴

		public Separator() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.Separator;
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

		public void SetSeparatorSet( string label ) {
			TextLabel.SetText( label, true );
		}

		#endregion

		#endregion
	}
}
