using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NSkillMenu
{
    /// <summary>
    /// Description row made of a title and a body, with a coloured line under them.
    /// </summary>
    public class SkillInfoListItem : UIListItem
    {
		/// <summary>
		/// 스킬 정보 오브젝트.
		/// </summary>
		public GameObject InfoSet;
		
		/// <summary>
		/// 컬러라인 오브젝트.
		/// </summary>
		public GameObject LineSet;
		
		/// <summary>
		/// 제목 텍스트.
		/// </summary>
		public CUIText Title;
		
		/// <summary>
		/// 설명 텍스트.
		/// </summary>
		public CUIText Description;
		
		/// <summary>
		/// 라인과 컨텐츠 내용 간격.
		/// </summary>
		public float LineInterval = 20f;
		
		/// <summary>
		/// 아이템 세로 사이즈.
		/// </summary>
		public float Height
		{
			get
			{
				// Row height is both label heights plus LineInterval. For example, 24 + 60 + 20 =
				// 104.
				return Title.Label.height + Description.Label.height + LineInterval;
			}
		}
		
		/// <summary>
		/// 라인 정렬.
		/// </summary>
		public void SortLine()
		{
			float height = Title.Label.height + Description.Label.height;
			
			Vector3 pos = LineSet.transform.localPosition;
			// The line sits LineInterval below the text, counting downward on negative y, so it
			// lines up with the bottom edge that Height reports.
			pos.y = - height - LineInterval;
			LineSet.transform.localPosition = pos;
			
			LineSet.SetActive(true);
		}
	}
}
