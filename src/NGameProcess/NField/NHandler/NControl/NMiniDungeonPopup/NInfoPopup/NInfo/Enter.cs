/*
 * Builds the mini dungeon entry request from the info popup's selections and opens the purchase
 * confirmation popup. On button release it resets the confirm popup's EnterData and TotalCost. It
 * stops with a notice when no play time is chosen or the player is in a party. Otherwise it copies
 * the chosen play time, the chosen monster set and each buff booster whose select button is active
 * into EnterData, adding up their costs. The same pass copies the chosen boosters into the user's
 * MiniDungeon buffBoosterFlyList and lights one icon for each; then the texts are written and the
 * popup is shown.
 */
using System;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NMessage;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NMiniDungeonPopup;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;
using NGameObject.NObject;
using Logic.NPerform.NGame.NMiniDungeon;
using NGameProcess.NField.NFunction;
using NObject = NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NInfo
{
	public class Enter : IHandler
	{
		public 	Enter()
		{
		}
		
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{

			MiniDungeonPopup popup = NObject.Static.Instance.Field.MiniDungeonPopup.Control;
			BuyConfirmPopup buyConfirmPopup = popup.InfoPopup.BuyConfirmPopup;
			QA_Enter.Data enterData = buyConfirmPopup.EnterData;
			// Clearing first keeps choices from an earlier press out of this request; TotalCost is
			// rebuilt from zero below.
			enterData.Clear();
			buyConfirmPopup.TotalCost = 0;

			int selectPlayTimeIndex = popup.InfoPopup.PlayTime.SelectPlayTimeListIndex;
			int playTimeCount = popup.InfoPopup.PlayTime.PlayTimeList.Count;
			// The play time select handler uses -1 for no selection, so both out-of-range cases
			// stop here with a message.
			if( ( selectPlayTimeIndex < 0 ) || ( selectPlayTimeIndex >= playTimeCount ) )
			{
				// 선택이 안된 상태
				SystemMessage.Flyweight systemMessage = SystemMessage.Static.Instance.Container.SearchCode("MiniDungeonPopup_Info_BtnEnter_NotSelectPlayTime");
				Language.BinaryFlyweight language = Language.Static.Instance.Container.SearchCode("MiniDungeonPopup_Info_BtnEnter_NotSelectPlayTime");
				NFunction.NUI.SystemMessage.Notify(language.Msg.Value, systemMessage.MessageType.Flyweight);
				return;
			}
			// Entry is refused whenever the player's Party is non-null.
			if(Logic.Static.Entity.User.Property.Player.Party != null)
			{
				NFunction.NUI.SystemMessage.Notify("MiniDungeon_Enter_CannotEnterWhileParty");
				return;
			}
			
			PlayTimeItem selectPlayTimeItem = popup.InfoPopup.PlayTime.PlayTimeList.ListItem[selectPlayTimeIndex].Item as PlayTimeItem;
			enterData.PlayTimeFlyIndex = selectPlayTimeItem.ClientFlyweight.Index.Value;
			// The cost starts with the play time price, and booster prices are added in the loop;
			// for example, a play time of 100 with boosters of 30 and 50 gives a TotalCost of 180.
			buyConfirmPopup.TotalCost += selectPlayTimeItem.ClientFlyweight.Logic.Cost.Value;

			int selectMonsterSetIndex = popup.InfoPopup.MonsterSet.SelectMonsterSetListIndex;
			MonsterSetItem selectMonsterSet = popup.InfoPopup.MonsterSet.MonsterList.ListItem[selectMonsterSetIndex].Item as MonsterSetItem;
			enterData.DummySetIndex = selectMonsterSet.DummySetIndex;

			// Clear buff icons
			foreach( CUISprite buffIcon in buyConfirmPopup.BuffIconSprite )
			{
				// Every icon is hidden first, so only the slots filled in this pass stay visible.
				buffIcon.gameObject.SetActive(false);
			}

			int iconIndex = 0;
			// The list is rebuilt on each press so it matches exactly the boosters counted into
			// this request.
			Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList.Clear();
			
			foreach( ListItem item in popup.InfoPopup.BuffBooster.BuffList.ListItem )
			{
				BuffBoosterItem listItem = item.Item as BuffBoosterItem;
				// A booster counts as chosen when the Active object of its select button is shown.
				if( listItem.BtnSelect.Active.activeSelf )
				{
					Logic.Static.Entity.User.Property.MiniDungeon.buffBoosterFlyList.Add(listItem.ClientBuffBoosterFly.Logic);
					enterData.BuffBoosterIndexList.Add((int)listItem.ClientBuffBoosterFly.Index);
					buyConfirmPopup.TotalCost += listItem.ClientBuffBoosterFly.Logic.Cost;

					//Place corresponding icon
					buyConfirmPopup.BuffIconSprite[iconIndex].gameObject.SetActive(true);
					buyConfirmPopup.BuffIconSprite[iconIndex].SetSprite( listItem.ClientBuffBoosterFly.BigIconName );					
					// iconIndex fills icon slots in list order, packing the chosen boosters from
					// slot 0 with no gaps.
					iconIndex++;
				}
			}
			
			buyConfirmPopup.TextPlayTime.SetText(	selectPlayTimeItem.TextPlayTime.Label.text );
			string	cashCostTxt = string.Format( "[F37200]{0:n0}", buyConfirmPopup.TotalCost );
			// The cost text gets a different color tag when account cash is below TotalCost;
			// {0:n0} adds group separators, so 1234 shows as 1,234.
			if( Logic.Static.Entity.Account.Cash < buyConfirmPopup.TotalCost )
				cashCostTxt = string.Format( "[FF0000]{0:n0}", buyConfirmPopup.TotalCost );
			buyConfirmPopup.TextCashCost.SetText( cashCostTxt );
			
			buyConfirmPopup.gameObject.SetActive(true);
			StackBackButton.Push(popup.InfoPopup.BuyConfirmPopup.BtnCancel);
		}
	}
}
