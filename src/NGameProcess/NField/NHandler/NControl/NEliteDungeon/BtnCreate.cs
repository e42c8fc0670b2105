/*
 * Handles the elite dungeon create button. It records Create as the enter type, then scans the
 * user's elite dungeon entries against the server time converted to local time. The first entry,
 * other than the selected dungeon, whose end time is still ahead stops the request: with no
 * tickets it shows a system message, otherwise it shows the warning popup. When no such entry
 * exists, the cash revive count is reset for the selected dungeon and a create request is sent
 * with its index.
 */
namespace NGameProcess.NField.NHandler.NControl.NEliteDungeon
{
	public class BtnCreate : NBase.NObject.IHandler
	{
		public BtnCreate(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			NGameObject.NControl.EliteDungeon dataField = NGameObject.NObject.Static.Instance.Field.EliteDungeon.Control;
			// The enter type is recorded before any check, so it is already Create when the
			// warning popup is shown.
			dataField.EEnterType = NGameObject.NControl.EliteDungeon.EnterType.Create;

			NGameObject.NControl.NEliteDungeon.DungeonInfo selectItem = dataField.GetListItem(dataField.CurrentListItemIndex);

			System.DateTime curTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			Logic.NFeature.NProperty.Elite equippedEliteData = Logic.Static.Entity.User.Property.Elite;

			foreach (System.Collections.Generic.KeyValuePair<ushort, Logic.NFeature.NProperty.Elite.EliteDungeon> kv in equippedEliteData.EliteDungeonTree)
			{
				Logic.NFeature.NProperty.Elite.EliteDungeon dungeon = kv.Value;

				// An entry for the selected dungeon itself is skipped, so only other dungeons that
				// are still running can block a create.
				if (selectItem.Flyweight.Index.Value == dungeon.index)
				{

				}
				else if (curTime < dungeon.endDateTime)
				{
					// Only ticket entry 1 is counted; when it is absent the count stays 0 and is
					// treated as no tickets.
					int totalticketCount = 0;
					Logic.NFeature.NProperty.Ticket.TicketData ticketData;
					bool isSuccess = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(1, out ticketData);

					if (isSuccess)
					{
						totalticketCount = ticketData.count;
					}

					if (totalticketCount <= 0)
					{
						// The same code looks up both the message type in the system message table
						// and the text in the language table.
						ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight ff = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("EliteDungeon_Not_RemainTicket");
						ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("EliteDungeon_Not_RemainTicket");

						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(lang.Msg.Value, ff.MessageType.Flyweight);
						return;
					}

					// With tickets left, the warning popup is shown and no request goes out; both
					// branches return, so later entries are not checked.
					dataField.WarnningPopup.gameObject.SetActive(true);
					return;
				}
			}

			// Reached only when no other dungeon is still running; the revive count is reset
			// before the create request is sent.
			Logic.Static.Entity.User.Property.Elite.InitCashReviveCount(selectItem.Flyweight);
			Logic.NPerform.NGame.NElite.CQ_Create.Send(selectItem.Flyweight.Index.Value);
		}
	}
}
