/*
 * Keeps the ticket label of the quest dungeon screen up to date every frame. LateUpdate reads the
 * dungeon list under the "QuestDungeon" key and the user's ticket under key 6. Based on the user's
 * challenge record for the first dungeon in that list, it shows either the ticket count or a
 * countdown in minutes and seconds until the challenge end time. The other widgets are public
 * references driven by other code.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon
{
	public class QuestDungeon : IControl
	{		
		/*
		 * Component
		 */
		public UIBase.NComponent.CUIButton CloseButton;
		public UIBase.NComponent.CUIButton QuestListOpenButton;
		public UIBase.NComponent.CUIButton CreateButton;
		public UIBase.NComponent.CUIButton QuickJoinButton;
		
		public GameObject TicketCountLabel;
		public GameObject TicketChargeLabel;
		public UIBase.NComponent.CUIText TicketCount;
		public UIBase.NComponent.CUIText DungeonName;
		public UIBase.NComponent.CUIText EnterLv;
		public UIBase.NComponent.CUIText BossName;
		public UIBase.NComponent.CUIText RecommendLv;
		public UIBase.NComponent.CUIText RecommendCombat;
		public GameObject NewMark;
		

		public override void SetBackButton()
		{
		}
		
		public override void SetTutorial()
		{
		}

		private void LateUpdate()
		{
			List<Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight> tList;
			if (!Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Static.Instance.DungeonTree.TryGetValue("QuestDungeon", out tList))
			{
				return;
			}

			// Stays 0 when the user has no ticket entry under key 6.
			long nCommonTick = 0;
			Logic.NFeature.NProperty.Ticket.TicketData tTicket;
			if (Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(6, out tTicket))
			{
				nCommonTick = tTicket.count;
			}

			// Both branches return, so only the first dungeon in the list decides the label; an
			// empty list changes nothing.
			foreach (Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight tFlyweight in tList)
			{
				DateTime tLocalTime;

				long nRemainTick = 0;

				Logic.NFeature.NProperty.ThemaDungeon.Challenge tChallenge;
				if (Logic.Static.Entity.User.ThemaDungeon.ChallengeTree.TryGetValue((int)tFlyweight.Index.Value, out tChallenge))
				{
					tLocalTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
					if (tChallenge.challengeEndTime > tLocalTime)
					{
						// DateTime ticks are 100-nanosecond units, which matches the TimeSpan
						// constructor used below.
						nRemainTick = tChallenge.challengeEndTime.Ticks - tLocalTime.Ticks;
					}
				}

				// Zero means there is no challenge record, or its end time has already passed.
				if (nRemainTick == 0)
				{
					// The activeSelf checks skip SetActive when the object is already in the
					// wanted state.
					if (TicketChargeLabel.activeSelf)
					{
						TicketChargeLabel.SetActive(false);
					}
					if (!TicketCountLabel.activeSelf)
					{
						TicketCountLabel.SetActive(true);
					}					

					string strLabel = nCommonTick.ToString();
					TicketCount.SetText(strLabel, false);
					return;
				}
				else
				{
					if (!TicketChargeLabel.activeSelf)
					{
						TicketChargeLabel.SetActive(true);
					}
					if (TicketCountLabel.activeSelf)
					{
						TicketCountLabel.SetActive(false);
					}					

					TimeSpan tRemainTime = new TimeSpan(nRemainTick);
					int nMin = (int) (tRemainTime.TotalSeconds / 60);
					// Example: 125.3 seconds left gives nMin 2 and nSec (int)(5.3 + 1) = 6, shown
					// as "2 : 6" without zero padding.
					int nSec = (int) (tRemainTime.TotalSeconds % 60 + 1);
					if (nSec != 0)
					{
						string strLabel = ""	+ nMin.ToString() + " : "	+ nSec.ToString();
						TicketCount.SetText(strLabel, false);
					}
					return;
				}
			}
		}
	}
}
