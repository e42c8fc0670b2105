/*
 * Handles the elite dungeon quick-enter button. It records QuickEnter as the enter type and looks
 * only at the user's entry for the selected dungeon. If that entry's end time is still ahead, the
 * warning popup opens; if it has ended and ticket entry 1 has no tickets, a system message shows.
 * Otherwise, including when the selected dungeon has no entry, the cash revive count is reset and
 * a quick-enter request is sent with the dungeon index and true.
 */
namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon
{
	public class BtnEnter : NBase.NObject.IHandler
	{
		public BtnEnter(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			NGameObject.NControl.EliteDungeon dataField = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;
			// The enter type is set before any check, so it is already QuickEnter when the warning
			// popup appears.
			dataField.EEnterType = NGameObject.NControl.EliteDungeon.EnterType.QuickEnter;

			NGameObject.NControl.NEliteDungeon.DungeonInfo selectItem = dataField.GetListItem(dataField.CurrentListItemIndex);

			System.DateTime curTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			Logic.NFeature.NProperty.Elite equippedEliteData = Logic.Static.Entity.User.Property.Elite;

			foreach (System.Collections.Generic.KeyValuePair<ushort, Logic.NFeature.NProperty.Elite.EliteDungeon> kv in equippedEliteData.EliteDungeonTree)
			{
				Logic.NFeature.NProperty.Elite.EliteDungeon dungeon = kv.Value;
				
				// Entries for other dungeons are skipped here, the reverse of the create handler.
				if (selectItem.Flyweight.Index.Value == dungeon.index)
				{
					int totalticketCount = 0;
					Logic.NFeature.NProperty.Ticket.TicketData ticketData;
					bool isSuccess = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(1, out ticketData);

					if (isSuccess)
					{
						totalticketCount = ticketData.count;
					}

					// The end-time check comes before the ticket check, so a dungeon still running
					// shows the warning even with zero tickets.
					if (curTime < dungeon.endDateTime)
					{
						dataField.WarnningPopup.gameObject.SetActive(true);
						return;
					}

					// Only entry 1 of the ticket tree is read; a missing entry counts as 0 and
					// blocks entry.
					if (totalticketCount <= 0)
					{
						ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight ff = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("EliteDungeon_Not_RemainTicket");
						ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("EliteDungeon_Not_RemainTicket");

						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(lang.Msg.Value, ff.MessageType.Flyweight);
						return;
					}
				}
			}

			// When the selected dungeon has no entry in the tree, no ticket check runs before this
			// send.
			Logic.Static.Entity.User.Property.Elite.InitCashReviveCount(selectItem.Flyweight);
			Logic.NPerform.NGame.NElite.CQ_QuickEnter.Send(selectItem.Flyweight.Index.Value, true);
		}
	}
}
