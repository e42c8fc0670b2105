/*
 * Handles the release of a press on an elite dungeon list entry. It clears the select mark on the
 * entry chosen before, marks the pressed one and stores its index on the shared elite dungeon
 * control, then fills the detail panel from that entry's table data. The create and enter buttons
 * are shown, or swapped for their disabled objects, according to the open flag, the player's level
 * and a pass option. The lower panel shows either the remaining ticket count or a countdown for a
 * run that is still active.
 */
using UnityEngine;

using UIBase.NComponent;
using Flyweight = ClientLogic.Table.NFlyweight.NWorld.Elite.Flyweight;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon
{
	public class DungeonInfo : NBase.NObject.IHandler
	{
		public DungeonInfo() {}

		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		/// <summary>
		/// Only OnUp does any work. It takes the pressed entry from the UI framework's Temp
		/// component, so it relies on Temp holding the released list item.
		/// </summary>
		public void OnUp()
		{
			NGameObject.NControl.EliteDungeon self = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;
			// The old entry is looked up by the stored index before CurrentListItemIndex is
			// overwritten. In the other order, the clear would land on the new entry and undo its
			// mark.
			NGameObject.NControl.NEliteDungeon.DungeonInfo item = self.GetListItem(self.CurrentListItemIndex);
			item.SelectMark.SetActive(false);

			NGameObject.NControl.NEliteDungeon.DungeonInfo listItem = UIBase.NComponent.Static.Instance.Temp.GetComponent<NGameObject.NControl.NEliteDungeon.DungeonInfo>();
			listItem.SelectMark.SetActive(true);
			self.CurrentListItemIndex = listItem.ListIndex;
			
			Flyweight flyweight = listItem.Flyweight.pair as Flyweight;
			self.BossIcon.SetSprite(flyweight.BossIcon.Value,false);
			
			int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
			// A closed dungeon disables both buttons whatever the level. An open one enables them
			// only when MinLevel is at most the player's level: with MinLevel 30, level 30 enables
			// them and level 29 disables them.
			if (listItem.Flyweight.IsOpen.Value == false)
			{
				self.BtnCreate.gameObject.SetActive(false);
				self.BtnEnter.gameObject.SetActive(false);
				self.BtnCreateDisableObject.gameObject.SetActive(true);
				self.BtnEnterDisableObject.gameObject.SetActive(true);
			}
			else if (listItem.Flyweight.MinLevel.Value <= userLevel)
			{
				self.BtnCreate.gameObject.SetActive(true);
				self.BtnEnter.gameObject.SetActive(true);
				self.BtnCreateDisableObject.gameObject.SetActive(false);
				self.BtnEnterDisableObject.gameObject.SetActive(false);
			}
			else
			{
				self.BtnCreate.gameObject.SetActive(false);
				self.BtnEnter.gameObject.SetActive(false);
				self.BtnCreateDisableObject.gameObject.SetActive(true);
				self.BtnEnterDisableObject.gameObject.SetActive(true);
			}
			Logic.NFeature.NProperty.NBattler.Option eliteOption = Logic.Static.Entity.User.Property.Battler.Option;
			
			// When the PassElite option is set, the buttons are enabled after the checks above.
			// This overrides both the closed case and the level case.
			bool isContents = eliteOption.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.PassElite);
			if (isContents)
			{
				self.BtnCreate.gameObject.SetActive(true);
				self.BtnEnter.gameObject.SetActive(true);
				self.BtnCreateDisableObject.gameObject.SetActive(false);
				self.BtnEnterDisableObject.gameObject.SetActive(false);
			}
			
			string dungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.NameCode.Value);
			self.Name.SetText(dungeonName);
			
			string descText = Language.Static.Instance.GetMessage("EliteDungeon_LevelDesc");
			// Built as "Lv." plus MinLevel, a space, then the localized description, for example
			// "Lv.30 " followed by the message text.
			self.Level.SetText(string.Concat("Lv.", listItem.Flyweight.MinLevel.Value.ToString(), " ", descText));
			
			self.RecommendLevel.SetText(listItem.Flyweight.RecommendMinLevel.Value.ToString() + " ~ " + listItem.Flyweight.RecommendMaxLevel.Value.ToString()); //추천 레벨
			
			self.FightingPower.SetText((long)listItem.Flyweight.FightingPower.Value); //추청 투력

			string bossName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.BossNameCode.Value);
			string dropItem = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.DropItemCode.Value);
			self.BossName.SetText(bossName);
			self.DropItem.SetText(dropItem);

			// The ticket count comes from the ticket entry keyed 1. If that entry is absent, the
			// count shown is 0.
			int remainTicket = 0;
			Logic.NFeature.NProperty.Ticket.TicketData ticketData;
			bool statusTicket = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(1, out ticketData);
			if (statusTicket)
			{
				remainTicket = ticketData.count;
			}
			Logic.NFeature.NProperty.Elite eliteProperty = Logic.Static.Entity.User.Property.Elite;
			System.Collections.Generic.Dictionary<ushort, Logic.NFeature.NProperty.Elite.EliteDungeon> eliteDungeonTree = eliteProperty.EliteDungeonTree;
			Logic.NFeature.NProperty.Elite.EliteDungeon eliteDungeon;
			long remainDurationTime = 0;
			
			// A remaining duration is set only when this dungeon has an entry whose end time is
			// still ahead of the server-based local time. Otherwise it stays 0, which selects the
			// ticket view below.
			bool statusElite = eliteDungeonTree.TryGetValue(listItem.Flyweight.Index.Value, out eliteDungeon);
			if (statusElite)
			{
				System.DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
				if (localTime < eliteDungeon.endDateTime)
				{
					remainDurationTime = eliteDungeon.endDateTime.Ticks - localTime.Ticks;
				}
			}
			if (0 == remainDurationTime)
			{
				self.RemainTimeObject.SetActive(false);
				self.RemainTicketObject.SetActive(true);
				string remainTicketDescText = Language.Static.Instance.GetMessage("EliteDungeon_RemainTicket_Desc");
				string remainText = string.Concat("x ", remainTicket.ToString());
				self.ChallengeDesc.SetText(remainTicketDescText);
				self.Challenge.SetText(remainText);
			}
			else
			{
				// Ticks become minutes and seconds, with one added to the seconds. For example,
				// 125.4 s left gives remainMin 2 and remainSecond (int)(5.4 + 1) = 6, shown as "2
				// : 6".
				System.TimeSpan remainTime = new System.TimeSpan(remainDurationTime);
				int remainMin  = (int)(remainTime.TotalSeconds / 60);
				int remainSecond  = (int)(remainTime.TotalSeconds % 60 + 1);
				if (0 != remainSecond)
				{
					self.RemainTimeObject.SetActive(true);
					self.RemainTicketObject.SetActive(false);
					string remainDurationTimeDescText = Language.Static.Instance.GetMessage("EliteDungeon_RemainTime_Desc");
					string remainDurationTimeText = string.Concat(remainMin.ToString(), " : ", remainSecond.ToString());
					self.ChallengeDesc.SetText(remainDurationTimeDescText);
					self.RemainTime.SetText(remainDurationTimeText);
				}
			}
		}
	}
}
