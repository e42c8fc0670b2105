/*
 * Divider row in the ability list with no content of its own. ChangeItemSize keeps the row's width
 * and always sets its height to a fixed 30 units.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// Line
	public class Line : IAbilityListItem {
		#region 생성 & 파괴

		public Line() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.Line;
		}

		#endregion



		#region 아이템 크기 갱신

		// 아이템 크기 변경
		public override void ChangeItemSize( UIBase.NComponent.NList.ListItem item ) {
			item.Size = new UnityEngine.Vector2( item.Size.x, 30.0f );
		}

		#endregion

		#endregion
	}
}
