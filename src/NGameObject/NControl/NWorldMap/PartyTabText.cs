using UnityEngine;

namespace NGameObject.NControl.NWorldMap
{
	/// <summary>
	/// 파티모드 탭 텍스트
	/// </summary>	
	public class PartyTabText : MonoBehaviour
	{
		/// <summary>
		/// 파티 없을때 탭 텍스트 Basic
		/// </summary>
		public GameObject NoPartyTextBasic;
		/// <summary>
		/// 파티 없을때 탭 텍스트 Active
		/// </summary>
		public GameObject NoPartyTextActive;
		/// <summary>
		/// 파티 있을때 탭 텍스트 Basic
		/// </summary>
		public GameObject PartyTextBasic;
		/// <summary>
		/// 파티 있을때 탭 텍스트 Active
		/// </summary>
		public GameObject PartyTextActive;

		/// <summary>
		/// In each state, both the basic and the active label for that state are shown.
		/// </summary>
		public void SetNoPartyText()
		{
			this.NoPartyTextBasic.SetActive(true);
			this.NoPartyTextActive.SetActive(true);
			this.PartyTextBasic.SetActive(false);
			this.PartyTextActive.SetActive(false);
		}

		public void SetPartyText()
		{
			this.NoPartyTextBasic.SetActive(false);
			this.NoPartyTextActive.SetActive(false);
			this.PartyTextBasic.SetActive(true);
			this.PartyTextActive.SetActive(true);
		}
	}
}
