/*
 * Lays out one line of a skill description using one of four Container layouts. Each Set method
 * turns on its container and writes the label with the true flag. Where there is a description, it
 * is placed to the right of the label. The list item's Size height and the BoxCollider height then
 * follow the label's height. None of these methods turns off the other containers, so only one
 * should be used per item.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSkillPopup
{
	/// <summary>
	/// 선택된 스킬 정보 설명 리스트 아이템.
	/// </summary>
	public class DescriptionListItem : UIListItem
	{
		#region 크기 관리
		/// <summary>
		/// 간격.
		/// </summary>
		private const int INTERVAL_X = 15;
		#endregion

		#region 멤버 상수 - Unity Bind
		/// <summary>
		/// 스킬별 내용.
		/// </summary>
		public Container SkillLevel;

		/// <summary>
		/// PC방 내용.
		/// </summary>
		public Container PCLevel;

		/// <summary>
		/// 일반 내용.
		/// </summary>
		public Container Normal;

		/// <summary>
		/// 일반 내용2.
		/// </summary>
		public Container Normal2;
		#endregion

		#region 스킬별 컨텐츠 관리
		/// <summary>
		/// 스킬별 컨텐츠를 설정합니다.
		/// </summary>
		public void SetSkillLevelContents(UIBase.NComponent.NList.ListItem uiListItem, string label, string description)
		{
			SkillLevel.gameObject.SetActive(true);

			SkillLevel.Label.SetText(label, true);

			Vector3 pos = SkillLevel.Label.transform.localPosition;
			// The label is measured after SetText, so the width fits the new text. For example, a
			// label at x 0 that is 120 wide puts the description at x 135.
			pos.x += SkillLevel.Label.Label.width + INTERVAL_X;
			SkillLevel.Description.transform.localPosition = pos;

			SkillLevel.Description.SetText(description, true);
			
			// The width is 0 and the height comes only from the label, so a description taller
			// than the label is not counted.
			uiListItem.Size = new Vector2(0f, SkillLevel.Label.Label.height);

			// This needs a BoxCollider on the same object; otherwise the as cast yields null and
			// the size access throws.
			BoxCollider bc = GetComponent<Collider>() as BoxCollider;
			Vector3 bcs = bc.size;
			bcs.y = SkillLevel.Label.Label.height;
			bc.size = bcs;
		}

		public void SetUpgradePCLevelContents(UIBase.NComponent.NList.ListItem uiListItem, string label, string description, Color color)
		{
			PCLevel.gameObject.SetActive(true);

			PCLevel.Label.SetText(label, true);

			Vector3 pos = PCLevel.Label.transform.localPosition;
			pos.x += PCLevel.Label.Label.width + INTERVAL_X;
			PCLevel.Description.transform.localPosition = pos;

			PCLevel.Description.SetText(description, true);
			PCLevel.Description.SetColor(color);

			uiListItem.Size = new Vector2(0f, PCLevel.Label.Label.height);

			BoxCollider bc = GetComponent<Collider>() as BoxCollider;
			Vector3 bcs = bc.size;
			bcs.y = PCLevel.Label.Label.height;
			bc.size = bcs;
		}

		/// <summary>
		/// 일반 컨텐츠를 설정합니다.
		/// </summary>
		public void SetNormalContents(UIBase.NComponent.NList.ListItem uiListItem, string label, string description)
		{
			Normal.gameObject.SetActive(true);

			Normal.Label.SetText(label, true);

			// The size is set before the early return. An empty description still sizes the item,
			// but the collider height is then left unchanged.
			uiListItem.Size = new Vector2(0f, Normal.Label.Label.height);

			if(string.Empty == description)
				return;

			Vector3 pos = Normal.Label.transform.localPosition;
			// Unlike the other layouts, no INTERVAL_X gap is added here, so the description starts
			// right at the label's edge.
			pos.x += Normal.Label.Label.width;
			
			Normal.Description.gameObject.SetActive(true);
			Normal.Description.transform.localPosition = pos;
			
			Normal.Description.SetText(description, true);
			// Pure blue; OnFinishedDescTweenAlpha later replaces it with gray.
			Normal.Description.SetColor(new Color32(0, 0, 255, 255));

			BoxCollider bc = GetComponent<Collider>() as BoxCollider;
			Vector3 bcs = bc.size;
			bcs.y = Normal.Label.Label.height;
			bc.size = bcs;

		}

		/// <summary>
		/// 일반 컨텐츠를 설정합니다.
		/// </summary>
		public void SetNormalMessageContents(UIBase.NComponent.NList.ListItem uiListItem, string label)
		{
			Normal2.gameObject.SetActive(true);

			Normal2.Label.SetText(label, true);

			// Labels taller than 30 get a line spacing of 10. The height used below is read after
			// this change and after MakePixelPerfect.
			if( Normal2.Label.Label.height > 30f )
				Normal2.Label.Label.spacingY = 10;

            Normal2.Label.Label.MakePixelPerfect();

			uiListItem.Size = new Vector2(0f, Normal2.Label.Label.height);

			BoxCollider bc = GetComponent<Collider>() as BoxCollider;
			Vector3 bcs = bc.size;
			bcs.y = Normal2.Label.Label.height;
			bc.size = bcs;

		}
		#endregion

        /// <summary>
        /// Sets the Normal description to gray (136,136,136), replacing the blue that
        /// SetNormalContents gave it.
        /// </summary>
        public void OnFinishedDescTweenAlpha()
        {
            Normal.Description.SetColor(new Color32(136, 136, 136, 255));
        }


		#region 내부 클래스
        /// <summary>
        /// Serializable, so Unity shows and saves each Container's fields in the inspector as part
        /// of the list item.
        /// </summary>
        [System.Serializable]
		public class Container
		{
			/// <summary>
			/// 게임 오브젝트.
			/// </summary>
			public GameObject gameObject;
		
			/// <summary>
			/// 이름.
			/// </summary>
			public CUIText Label;
		
			/// <summary>
			/// 설명.
			/// </summary>
			public CUIText Description;
		}
		#endregion
	}
}
