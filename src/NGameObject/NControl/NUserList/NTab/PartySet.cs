/*
 * Sets the party tab's buttons from the local player's party and the current world map type each
 * time it opens. Every button has a live form and a separate disabled object, and each branch
 * turns one of the pair on and the other off. Three states are handled: no party data yet, a party
 * whose leader is not yet known, and a party with a known leader. The change-leader and kick
 * buttons stay in their disabled form in all three states.
 */
using UnityEngine;

namespace NGameObject.NControl.NUserList.NTab
{
	/// <summary>
	/// 파티셋팅화면
	/// </summary>	
	public class PartySet : MonoBehaviour 
	{
		/// <summary>
		/// 리더교체버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnChangeLeader;
		/// <summary>
		/// 리더교체버튼 불가시
		/// </summary>
		public GameObject BtnChangeLeaderDisableObject;
		/// <summary>
		/// 강퇴버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnKick;
		/// <summary>
		/// 강퇴버튼 불가시
		/// </summary>
		public GameObject BtnKickDisableObject;
		/// <summary>
		/// 탈퇴버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnLeave;
		/// <summary>
		/// 탈퇴버튼 불가시
		/// </summary>
		public GameObject BtnLeaveDisableObject;
		/// <summary>
		/// 리더추적버튼
		/// </summary>
		public UIBase.NComponent.CUIButton BtnLeaderFollow;
		/// <summary>
		/// 리더추적버튼 불가시
		/// </summary>
		public GameObject BtnLeaderFollowDisableObject;
		
		/// <summary>
		/// 열기
		/// </summary>
		public void Open()
		{
			this.gameObject.SetActive(true);

			// Both values are read from the static user entity once per Open, so the panel
			// reflects state only at that moment; calling Open again refreshes it.
			Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
			string worldMapType = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.Type.Type;

			// 파티 정보 받기 전
			if (null == party) {
				this.BtnChangeLeader.gameObject.SetActive(false);
				this.BtnChangeLeaderDisableObject.SetActive(true);

				this.BtnKick.gameObject.SetActive(false);
				this.BtnKickDisableObject.SetActive(true);

				this.BtnLeave.gameObject.SetActive(false);
				this.BtnLeaveDisableObject.gameObject.SetActive(true);

				this.BtnLeaderFollow.gameObject.SetActive(false);
				this.BtnLeaderFollowDisableObject.gameObject.SetActive(true);
			} else {			

				// 아직 리더 정보를 받지 않음
				if (null == party.Leader) {
					this.BtnChangeLeader.gameObject.SetActive(false);
					this.BtnChangeLeaderDisableObject.SetActive(true);
					
					this.BtnKick.gameObject.SetActive(false);
					this.BtnKickDisableObject.SetActive(true);

					// Leaving is blocked in these three map types; anywhere else a party member
					// may leave even before the leader is known.
					if (worldMapType.Equals ("EliteDungeon")
						|| worldMapType.Equals ("ThemaDungeon")
						|| worldMapType.Equals ("ExpeditionWaitRoom")) {
						this.BtnLeave.gameObject.SetActive(false);
						this.BtnLeaveDisableObject.SetActive(true);
					} else {
						this.BtnLeave.gameObject.SetActive(true);
						this.BtnLeaveDisableObject.gameObject.SetActive(false);
					}

					this.BtnLeaderFollow.gameObject.SetActive(false);
					this.BtnLeaderFollowDisableObject.gameObject.SetActive(true);

				// 리더 정보를 받음
				} else {

					this.BtnChangeLeader.gameObject.SetActive(false);
					this.BtnChangeLeaderDisableObject.SetActive(true);

					this.BtnKick.gameObject.SetActive(false);
					this.BtnKickDisableObject.SetActive(true);

					this.BtnLeave.gameObject.SetActive(true);
					this.BtnLeaveDisableObject.gameObject.SetActive(false);

					// Following the leader applies only to another character, so the button is
					// disabled when the leader's CharNo equals the local player's.
					if (party.Leader.CharNo == Logic.Static.Entity.User.Property.Player.CharNo) {
						this.BtnLeaderFollow.gameObject.SetActive(false);
						this.BtnLeaderFollowDisableObject.gameObject.SetActive(true);
					} else {
						this.BtnLeaderFollow.gameObject.SetActive(true);
						this.BtnLeaderFollowDisableObject.gameObject.SetActive(false);
					}

					// Runs after the leave button was enabled above and overrides it for the
					// blocked map types; moving this check earlier would let the unconditional
					// enable win.
					if ( worldMapType.Equals("EliteDungeon")
					    || worldMapType.Equals("ThemaDungeon")
					    || worldMapType.Equals("ExpeditionWaitRoom")) {
						this.BtnLeave.gameObject.SetActive(false);
						this.BtnLeaveDisableObject.gameObject.SetActive(true);
					}
				}
			}
		}

		/// <summary>
		/// 닫기
		/// </summary>
		public void Close()
		{
			this.gameObject.SetActive(false);
		}
	}
}
