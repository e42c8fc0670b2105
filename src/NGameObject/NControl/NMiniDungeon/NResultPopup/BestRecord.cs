using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMiniDungeon.NResultPopup
{
	/// <summary>
	/// One entry in the best record list of the result popup.
	/// </summary>
	public class BestRecord : MonoBehaviour
	{
		/// <summary>
		/// 런/ 최고런 기록 시간 표기 
		/// </summary>
		public CUIText TextTitleTime;

		/// <summary>
		/// 리스트의 몇번째인지 (ResultPopup에서 세팅함) 0부터 시작
		/// </summary>
		[HideInInspector]
		public int TypeSecond = 0;

		/// <summary>
		/// QA_GameResult와 같이 가져가서 여기서 컬러코드 공식 만듬.
		/// </summary>
		[HideInInspector]
		public string ColorCode;

		public CUIText TextBestKillCount;

		public CUIText TextBestExp;

		public CUIText TextBestMoney;

		public CUIText TextBestDamage;
	}
}
