/*
 * Text-only ability list row with no setter of its own. ChangeItemSize keeps the row's width and
 * sets its height to TextLabel's height, so the height follows whatever text the label holds at
 * that moment.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// Period
	public class Period : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUIText TextLabel;

		#endregion



		#region 생성 & 파괴

		public Period() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.Period;
		}

		#endregion



		#region 아이템 크기 갱신

		// 아이템 크기 변경
		public override void ChangeItemSize( UIBase.NComponent.NList.ListItem item ) {
			item.Size = new UnityEngine.Vector2( item.Size.x, TextLabel.Label.height );
		}

		#endregion

		#endregion
	}
}
