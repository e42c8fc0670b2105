/*
 * A ranking list row for one character: medal sprites, a job sprite, rank, nickname, guild and
 * level texts, and search, direct chat and select buttons. CharNo, CharName and CharLevel store
 * the character's number, name and level for callers.
 */
using Swift.Infra;

using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NRankingPopup {
	public class Total : UIListItem {
		public CUISprite GoldMedal;
		public CUISprite SilverMedal;
		public CUISprite BronzeMedal;
		public CUISprite JopSprite;
		public CUIText PCRank;
		public CUIText PCNickName;
		public CUIText PCGuildName;
		public CUIText PCLevel;
		public CUIButton PCSearchButton;
		public CUIButton PCChatDirectButton;
		public CUISprite OnSelectSprite;
		public CUISprite ChatButtonOnSprite;
		public CUISprite ChatButtonOffSprite;

		public ulong CharNo { get; set; }
		public string CharName { get; set; }
		public int CharLevel { get; set; }
		public CUIButton OnSelectButton;

		public void SetJopSprite(string jopIconName) {
			this.JopSprite.SetSprite(jopIconName);
		}
	}
}
