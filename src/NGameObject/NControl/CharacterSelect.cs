/*
 * Holds the references the character selection screen works with, covering action buttons, paging
 * controls, burning event objects, character info texts and slot attach points, plus the currently
 * selected slot item; behaviour lives elsewhere.
 */
using System.Collections.Generic;

namespace NGameObject.NControl
{
    using ClientLogic.Table.NFlyweight.NLanguage;

    using NGameObject.NControl.NCharacterSelect;

    using UIBase.NComponent;
	using UnityEngine;
	

	/// <summary>
	/// 캐릭터 선택 페이지
	/// </summary>
	public class CharacterSelect : IControl
	{
		#region Field

		// 키
		public CUIButton StartGameButton;
		public CUIButton CreateCharacterButton;
		public CUIButton DeleteCharacterButton;
		public CUIButton ReturnButton;
		public CUIButton BuyCashButton;

        public CUIButton PageLeft;
        public CUIButton PageRight;

		public GameObject BurningEvent;
		public CUIButton BurningEventButton;

		public GameObject BurningEventFinish;
		public GameObject BurningEventRun;
		public GameObject BurningEventNotBurning;

		public CUIText BurningEventNicName;
		public CUIText DeleteCharacterButtonTextBasic;
		public CUIText DeleteCharacterButtonTextActive;


		public CUISprite ServerIcon;
		public CUIText ServerNameText;

		public CUIText PlaceText;
		public CUIText LevelText;
		public CUIText NickNameText;
		public CUIText JobNameText;
		public CUIText StatCombat;
		public CUIText StatHealth;
		public CUIText StatMana;
		public CUIText StatCritical;
		public CUIText CashText;

        public CUIText DeletingText;
        
        public GameObject[] AttachPoint;

		public CharacterSlotItem SlotItem;

        public GameObject PageIndexRes;

        public GameObject PageList;

        /// <summary>
        /// Hidden from the Inspector, so unlike most fields here it is not set up in the editor.
        /// </summary>
        [HideInInspector]
        public List<CUIButton> PageListItem;

        public NCharacterSelect.BlessingInfo BlessingInfo;

		#endregion


		#region Property

		/// <summary>
		/// Nothing here assigns it, so it is null until other code does.
		/// </summary>
		public CharacterSlotItem SelectedItem { get; set; }

		#endregion

		#region Form

		/// <summary>
		/// Empty, so this screen pushes nothing onto StackBackButton.
		/// </summary>
		public override void SetBackButton()
		{
		}

		#endregion
	}
}
