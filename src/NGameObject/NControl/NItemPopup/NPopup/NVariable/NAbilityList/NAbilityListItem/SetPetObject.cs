/*
 * Ability list row showing a list of pets. Each pet has an enabled and a disabled look, each made
 * of a frame object and a name label. ChangeItemSize sets the row's height from the first pet's
 * enabled name label, keeping the width.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NItemPopup.NPopup.NVariable.NAbilityList.NAbilityListItem {		// SetPetObject
	public class SetPetObject : IAbilityListItem {
		#region 변수

		public List<SetPet> SetPetList = null;

		#endregion



		#region 생성 & 파괴

		public SetPetObject() : base() { }

		#endregion



		#region AbilityListItem

		#region 타입

		public override AbilityListItem.EType GetAbilityListItemType() {
			return AbilityListItem.EType.SetPetObject;
		}

		#endregion



		#region 아이템 크기 갱신

		// 아이템 크기 변경
		public override void ChangeItemSize( UIBase.NComponent.NList.ListItem item ) {
			// 갯수가 1개 이상일 때만 처리
			if ( SetPetList.Count < 1 ) {
				// An empty list leaves the row's size unchanged rather than indexing element 0.
				return;
			}

			item.Size = new UnityEngine.Vector2( item.Size.x, SetPetList[0].EnableObject.TextPetName.Label.height );
		}

		#endregion

		#endregion



		#region 로직

		#region 구조체

		[System.Serializable]
		public class SetPet {
			#region 변수

			public PetObject EnableObject;
			public PetObject DisableObject;

			#endregion



			[System.Serializable]
			public class PetObject {
				#region 변수

				public GameObject FrameObject;

				public CUIText TextPetName;

				#endregion
			}
		}

		#endregion

		#endregion
	}
}
