/*
 * Holds references for the lobby's popups: slot full, delete confirm and wait, nickname errors
 * (existing, wrong, slang), slot and cash purchase, and cancel delete, with their buttons and
 * texts. It has no logic, and SetBackButton pushes nothing, so this control registers no back
 * button.
 */
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameProcess.NField.NFunction;
using NLogic = Logic.Static;
using System.Collections.Generic;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;


namespace NGameObject.NControl
{
	public class LobbyPopup : IControl
	{
		public CUIButton[] CloseButtonArray;
		public CUIButton[] DeleteButtonArray;
		public CUIButton DeleteCharacterButton;
		public CUIButton BuySlotButton;
		public CUIButton BuyCashButton;

		public CUIText WaitTimeText;
		public CUIText WaitDescText;
		public CUIText SlotCostText;
		public CUIText SlotFullDescText;
		public CUIText SlotFullDesc2Text;
		public CUIText LevelRewardBuyerWarning1;
		public CUIText LevelRewardBuyerWarning2;

		public CUIButton NicknameInputButton;
		public CUIText NicknameText;
		public CUIText DeleteCharacterDesc1;
		public CUIText DeleteCharacterDesc2;
		public CUIButton NicknameConfirmButton;
		public CUIButton CancelDeleteButton;
		public CUIText DeleteRemainTimeText;

		public GameObject SlotFullPopup;
		public GameObject DeleteAskPopup;
		public GameObject DeleteCharacterPopup;
		public GameObject NewDeleteCharacterPopup;
		public GameObject DeleteWaitPopup;
		public GameObject ExistNickPopup;
		public GameObject WrongNickPopup;
		public GameObject SlangNickPopup;
		public GameObject BuySlotPopup;
		public GameObject BuyCashPopup;
		public GameObject CancelDeletePopup;

		/// <summary>
		/// Created along with the object, so it is an empty list, not null, before anything adds to
		/// it.
		/// </summary>
		public List<bool> DeleteOrderList = new List<bool>();
				

		public override void SetBackButton()
		{		
		}
	}
}
