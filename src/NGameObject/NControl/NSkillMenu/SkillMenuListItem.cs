using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSkillMenu
{
	/// <summary>
	/// Skill menu row showing the icon, name and level, with an info button and a link line to the
	/// next row.
	/// </summary>
	public class SkillMenuListItem : UIListItem
	{
		/// <summary>
		/// 스킬 아이콘.
		/// </summary>
		public CUISprite Icon;
		
		/// <summary>
		/// 스킬 이름.
		/// </summary>
		public CUIText Name;
		
		/// <summary>
		/// 스킬 레벨.
		/// </summary>
		public CUIText Level;
		
		/// <summary>
		/// 정보 버튼.
		/// </summary>
		public CUIButton InfoButton;
		
		/// <summary>
		/// 다음 라인.
		/// </summary>
		public GameObject NextLine;
	}
}
