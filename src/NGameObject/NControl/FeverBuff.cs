namespace NGameObject.NControl
{
	using UnityEngine;
	using System.Collections.Generic;
	using NGameObject.NControl.NFeverBuff;
	using UIBase.NComponent;
	
	/// <summary>
	/// fever button을 클릭했을때 나오는 창
	/// </summary>
	public class FeverBuff : IControl
	{
		/// <summary>
		/// 닫기 버튼
		/// </summary>
		public CUIButton BtnClose;
		/// <summary>
		/// 메소 버전 버튼
		/// </summary>
		public CUIButton MethoBuyButton;
		/// <summary>
		/// 보석 버전 버튼
		/// </summary>
		public CUIButton CrystalBuyButton;
		/// <summary>
		/// 메소를 구매하기 위해서 필요한 요구 비용을 표시하는 Label
		/// </summary>
		public CUITextDouble MethoValue;
		/// <summary>
		/// 보석을 구매하기 위해서 필요한 요구 비용을 표시하는 Label
		/// </summary>
		public CUIText CrystalValue;
		public CUIText TopNormalLabel;
		public CUIText TopMaxLabel;
		/// <summary>
		/// 해당 Control에서 보여줄 List UI이다
		/// </summary>
		public CUIListNew UIList;
		
		
		/// <summary>
		/// Buff rows shown in UIList; the getter returns the live list, not a copy.
		/// </summary>
		private List<FeverBuffListItem> uiFeverBuffList = new List<FeverBuffListItem>();
		/// <summary>
		/// 회피 모드 버프 리스트들
		/// </summary>
		public List<FeverBuffListItem> UIFeverBuffList
		{
			get { return this.uiFeverBuffList; }
		}
		
		/// <summary>
		/// 닫기 버튼 기능
		/// </summary>
		public override void SetBackButton()
		{
			StackBackButton.Push( this.BtnClose );
		}
		
		/// <summary>
		/// Empty override, so this control does nothing for the tutorial.
		/// </summary>
		public override void SetTutorial()
		{
		}
	}
}
