/*
 * Heading row for an item's potential in the ability list. SetPotentialTitle picks a grade icon
 * and a grade color prefix for the label, and ChangeItemSize sets the row height from the label
 * while keeping the width.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// PotentialTitle
	public class PotentialTitle : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUISprite Icon;
		public UIBase.NComponent.CUIText TextLabel;

		#endregion



		#region 생성 & 파괴

		public PotentialTitle() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.PotentialTitle;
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

		public void SetPotentialTitle( string label, UnityEngine.Color fontColor, Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type grade ) {
			TextLabel.Label.SetDimensions( 10, TextLabel.Label.height );

			// Rare, Epic and Unique each set their own tooltip sprite and put that grade's color
			// tag in front of the label text, so a Rare label becomes the Rare tag followed by the
			// label.
			switch ( grade ) {
				case Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Rare:
					Icon.SetSprite( "equ_ability01_tooltip_rare", false );
					TextLabel.SetText( NGameObject.NObject.NField.NControl.NCommon.TextColor.Rare + label, true );
					break;
				case Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Epic:
					Icon.SetSprite( "equ_ability01_tooltip_epic", false );
					TextLabel.SetText( NGameObject.NObject.NField.NControl.NCommon.TextColor.Epic + label, true );
					break;
				case Logic.NTable.NFlyweight.NPotential.PotentialGrade.Type.Unique:
					Icon.SetSprite( "equ_ability01_tooltip_iunique", false );
					TextLabel.SetText( NGameObject.NObject.NField.NControl.NCommon.TextColor.Unique + label, true );
					break;

				// Any other grade only logs an error. The width reset above has already happened,
				// but the icon and text keep their previous values.
				default:
					UnityEngine.Debug.LogError( "Grade not exist : " + grade );
					break;
			}
		}

		#endregion

		#endregion
	}
}
