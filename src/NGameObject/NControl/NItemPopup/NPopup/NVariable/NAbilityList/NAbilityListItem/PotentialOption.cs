/*
 * Ability list row showing a potential's label and value. SetPotentialOption fills both texts, and
 * ChangeItemSize sizes the row by the label's height alone, keeping its width.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// PotentialOption
	public class PotentialOption : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUIText TextLabel;
		public UIBase.NComponent.CUIText TextOption;
		#endregion



		#region 생성 & 파괴

		public PotentialOption() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.PotentialOption;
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

		public void SetPotentialOption( string label, string potential ) {
			// Both texts are first narrowed to width 10 at their current height, the same steps
			// LabelOption uses, before the new text goes in.
			TextLabel.Label.SetDimensions( 10, TextLabel.Label.height );
			TextLabel.SetText( label, true );

			TextOption.Label.SetDimensions( 10, TextOption.Label.height );
			TextOption.SetText( potential, true );
		}

		#endregion

		#endregion
	}
}
