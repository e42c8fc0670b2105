using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NWorldMap
{
	/// <summary>
	/// 포인트
	/// </summary>
	public class Point : MonoBehaviour
	{
		public const string BLUE_ICON = "map-point_blue";
		public const string GREY_ICON = "map-point_gray";

		/// <summary>
		/// 타입
		/// </summary>
		public enum EType : int
		{
			Blue	= 0,
			Grey,
			Twinkle
		}
		
		/// <summary>
		/// 버튼
		/// </summary>
		public CUIButton Button;
		/// <summary>
		/// 이름
		/// </summary>
		public CUIText Name;
		/// <summary>
		/// 사각형
		/// </summary>
		public CUISprite Frame;
		/// <summary>
		/// 이미지버튼
		/// </summary>
		public CUISprite ButtonSprite;
		/// <summary>
		/// 빤짝이 스프라이트
		/// </summary>
		public GameObject TwinkleSprite;
		/// <summary>
		/// 가이드 아이콘
		/// </summary>
		public CUISprite ExpressIcon;
		/// <summary>
		/// 태그
		/// </summary>
		public string Tag;

		/// <summary>
		/// 타입 설정
		/// </summary>
		/// <param name="type">타입</param>
		public void SetType(EType type)
		{
			// Both sprites are hidden first, so only the one chosen by type ends up visible.
			this.ButtonSprite.gameObject.SetActive(false);
			this.TwinkleSprite.gameObject.SetActive(false);
			
			if (EType.Blue == type)
			{
				this.ButtonSprite.gameObject.SetActive(true);
				this.ButtonSprite.SetSprite(Point.BLUE_ICON, true);
				
				// Blue and grey points share the same brown name color and name tag frame, and
				// differ only by icon.
				Color GrayColor = new Color(0.3686275f, 0.1058824f, 0);
				this.Name.Label.color = GrayColor;
				this.Frame.SetSprite("map-nametag01", false);
			}
			else if (EType.Grey == type)
			{
				this.ButtonSprite.gameObject.SetActive(true);
				this.ButtonSprite.SetSprite(Point.GREY_ICON, true);
				
				Color GrayColor = new Color(0.3686275f, 0.1058824f, 0);
				this.Name.Label.color = GrayColor;
				this.Frame.SetSprite("map-nametag01", false);
			}
			//진행 스테이지
			else if(type == EType.Twinkle)
			{
				// Twinkle marks the stage in progress. The button sprite stays hidden and the name
				// turns white with the second name tag frame.
				this.TwinkleSprite.gameObject.SetActive(true);
				
				Color GrayColor = new Color(1f, 1f, 1f);
				this.Name.Label.color = GrayColor;
				this.Frame.SetSprite("map-nametag02", false);
			}
		}
	}
}
