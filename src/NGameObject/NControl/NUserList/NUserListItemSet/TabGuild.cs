using UnityEngine;

namespace NGameObject.NControl.NUserList.NUserListItemSet
{
	/// <summary>
	/// 길드탭
	/// </summary>	
	public class TabGuild : IUserListItemTab 
	{
		/// <summary>
		/// 길드장 케릭터 표시
		/// </summary>
		public UIBase.NComponent.CUISprite LeaderMark;
		/// <summary>
		/// 그림자
		/// </summary>		
		public GameObject DisableSprite;
		/// <summary>
		/// 그림자
		/// </summary>		
		public GameObject DisableJop;
		/// <summary>
		/// 직업명
		/// </summary>		
		public UIBase.NComponent.CUIText TextJobName;
		/// <summary>
		/// 레벨정보
		/// </summary>		
		public UIBase.NComponent.CUIText TextLevel;

		/// <summary>
		/// 선택여부
		/// </summary>
		public override void Selected(bool selected)
		{
			this.gameObject.SetActive(true);
		}

		/// <summary>
		/// 설정
		/// </summary>
		/// <param name="leader">길드장 여부</param>
		/// <param name="textName">닉네임</param>
		/// <param name="jobName">직업명</param>
		/// <param name="level">레벨정보</param>
		public void Set(bool connection, bool leader, UIBase.NComponent.CUIText textName, string jobName, string level)
		{
			// Whether the leader mark is visible depends only on the leader flag. The connection
			// state chooses which sprite it uses.
			this.LeaderMark.gameObject.SetActive(leader);

			if (connection) {
				this.LeaderMark.SetSprite("main_party_cap_icon", false);
				this.DisableSprite.SetActive(false);
				this.DisableJop.SetActive(false);		
				this.TextJobName.SetText("[868686]" + jobName, false);
				this.TextLevel.SetText("[FF7505]" + level, false);
			}else{
				// Offline members get the alternate cap icon and grey job and level text.
				this.LeaderMark.SetSprite("main_party_cap_icon02", false);
				this.DisableSprite.SetActive(true);
				this.DisableJop.SetActive(true);		
				this.TextJobName.SetText("[BEBEBE]" + jobName, false);
				this.TextLevel.SetText("[BEBEBE]" + level, false);
			}	
		}
	}
}
