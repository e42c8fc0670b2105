/*
 * Shows an image row in the ability list. SetImage unloads any texture it loaded earlier, stores
 * the list and this row's AbilityListItem in tempData, and starts an asynchronous texture load for
 * the given path. On success OnImageLoadSuccess puts the texture on TextureImage, shrinks it to
 * fit, has every row in the list recompute its height, then resets the list's position and sorts
 * it. The resource stays in imageResource until the next SetImage or OnDestroy unloads it.
 */
namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// Image
	public class Image : IAbilityListItem {
		#region 변수

		public UIBase.NComponent.CUITexture TextureImage;

		private NBase.NObject.Resource.Texture imageResource = null;
		/// <summary>
		/// Carries the list and row from SetImage to the load callback, which clears both when it
		/// is done.
		/// </summary>
		private TempData tempData = new TempData();

		#endregion



		#region 생성 & 파괴

		public Image() : base() { }

		private void OnDestroy() {
			// 이미지 자원 언로드
			if ( imageResource != null ) {
				NBase.NProcess.NPerform.Resource.Unload( imageResource );
				imageResource = null;
			}
		}

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.Image;
		}

		#endregion



		#region 아이템 크기 갱신

		// 아이템 크기 변경
		public override void ChangeItemSize( UIBase.NComponent.NList.ListItem item ) {
			// 이미지가 존재하지 않으면 처리 중지
			if ( imageResource == null ) {
				// With no resource the row keeps its current size.
				return;
			}

			// 크기 변경
			item.Size = new UnityEngine.Vector2( item.Size.x, TextureImage.Texture.height );
		}

		#endregion

		#endregion



		#region 로직

		#region 이미지 설정

		public void SetImage( string path, UIBase.NComponent.CUIListNew abilityList, AbilityListItem abilityListItem ) {
			#region 검사

			// 이미지 자원이 존재할 경우 언로드
			if ( imageResource != null ) {
				NBase.NProcess.NPerform.Resource.Unload( imageResource );
			}

			#endregion



			#region 저장

			// 임시 데이터
			tempData.AbilityList = abilityList;
			tempData.AbilityListItem = abilityListItem;

			#endregion



			#region 이미지 처리

			// 에셋 가져오기
			NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( path, false );

			// 비동기로 이미지 로드
			imageResource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture( asset, null, OnImageLoadSuccess, null, 1000u );

			#endregion
		}

		#region 이벤트

		private void OnImageLoadSuccess( NBase.NObject.Resource.Texture resource ) {
			// 텍스처 가져오기
			UnityEngine.Texture2D texture = resource.Value;

			// 이미지 설정
			TextureImage.SetTexture( texture, true );

			// 이미지가 넓이보다 클 경우 비율 조절
			// 가능한 넓이 공간
			if ( tempData.AbilityListItem.DefaultSize.x * 0.9f < TextureImage.Texture.width ) {
				// Only images wider than 90% of the row's default width are scaled, and the aspect
				// ratio is kept. For example, a default width of 500 leaves 450, so a 900x300
				// texture gets rate 0.5 and becomes 450x150, with the int casts truncating.
				float rate = tempData.AbilityListItem.DefaultSize.x * 0.9f / TextureImage.Texture.width;
				TextureImage.Texture.width = (int)( rate * TextureImage.Texture.width );
				TextureImage.Texture.height = (int)( rate * TextureImage.Texture.height );
			}

			// 아이템 크기 변경
			foreach ( UIBase.NComponent.NList.ListItem item in tempData.AbilityList.ListItem ) {
				AbilityListItem abilityListItem = item.Item as AbilityListItem;

				abilityListItem.ChangeItemSize( item );
			}

			// 리스트 위치 재설정
			tempData.AbilityList.ResetPosition();

			// 리스트 재정렬
			tempData.AbilityList.Sort();

			// 임시 데이터 파괴
			tempData.AbilityList = null;
			tempData.AbilityListItem = null;
		}

		#endregion

		#endregion

		#endregion



		#region 구조체

		private class TempData {
			#region 변수

			public UIBase.NComponent.CUIListNew AbilityList;
			public AbilityListItem AbilityListItem;

			#endregion
		}

		#endregion
	}
}
