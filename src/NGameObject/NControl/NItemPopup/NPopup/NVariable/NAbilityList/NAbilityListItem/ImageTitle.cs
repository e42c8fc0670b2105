/*
 * Text row used as an image title in the ability list. SetImageTitle writes the title into
 * TextLabel, and ChangeItemSize keeps the row's width while setting its height to that label's
 * height.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// ImageTitle
	public class ImageTitle : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUIText TextLabel;

		#endregion



		#region 생성 & 파괴

		public ImageTitle() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.ImageTitle;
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

		// 이미지 타이틀 설정
		public void SetImageTitle( string title ) {
			// 타이틀 설정
			TextLabel.SetText( title, false );
		}

		#endregion

		#endregion
	}
}
