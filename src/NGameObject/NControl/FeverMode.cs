namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase.NComponent;
	
	/// <summary>
	/// 회피모드일때의 짙은 배경만을 담당하는 Control
	/// </summary>
	public class FeverMode : IControl
	{
		/// <summary>
		/// 회오리 Control-왼쪽위
		/// </summary>
		public CUIScreenEffect WindLineEffectLeftTop;
		/// <summary>
		/// 회오리 Control-왼쪽아래
		/// </summary>
		public CUIScreenEffect WindLineEffectLeftBottom;
		/// <summary>
		/// 회오리 Control-오르쪽위
		/// </summary>
		public CUIScreenEffect WindLineEffectRightTop;
		/// <summary>
		/// 회오리 Control-오른쪽 아래
		/// </summary>
		public CUIScreenEffect WindLineEffectRightBottom;
		/// <summary>
		/// 블러 효과
		/// </summary>
		public CUIScreenEffect BlurEffect;
		/// <summary>
		/// 시작하는 애니메이션에서 'Start'표시를 해주는 UI(Label 형식)
		/// </summary>
		public CUIPackedSprite StartText;
		/// <summary>
		/// 시작하는 애니메이션에서 'Max'표시를 해주는 UI(Label 형식)
		/// </summary>
		public CUIPackedSprite StartMaxText;
		/// <summary>
		/// 피버모드 내에서 한번만에 Kill을 하였을때 효과가 나타날 Object
		/// </summary>
		public GameObject FeverKill;
		/// <summary>
		/// 피버모드 내에서 한번만에 Kill을 하였을때 나타나는 텍스트(Kill... UI)
		/// </summary>
		public CUISprite FeverKillText;
		/// <summary>
		/// 회피 모드내에서 몇 Kill( Control에서 Context )을 표시해줄 0부터 9까지의 Label 배열 - 현재 0부터 5까지의 배열이 쓰이고 있다
		/// </summary>
		public CUIPackedSprite[] FerverNumberArray;
		
		/// <summary>
		/// Empty override, so this background-only control adds nothing to the back-button stack.
		/// </summary>
		public override void SetBackButton()
		{
		}
	}
}
