/*
 * Handles the create-character reply: failure raises its failure event, otherwise the account
 * deserializes the new lobby character from the reader.
 */
namespace Logic.NProtocol.NState.NRun.NJoin
{
	class QA_CreateCharacter : IPacket
	{
		public QA_CreateCharacter() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Join.QA_CreateCharacter; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					Logic.NEvent.Static.GameJoin.OnCreateCharacterFail();
					return;
				}
				
				var lobby = Logic.Static.Entity.Account.DeserializeCharacterCreate(reader);
				// A null result ends the handler with no event. Otherwise the character's suit is
				// synced before the creation event receives it.
				if (null == lobby)
				{
					return;
				}
				Logic.NPerform.NLogic.NProcess.Suit.SyncTree(lobby.Property.Suit);

				Logic.NEvent.Static.GameJoin.OnCreateCharacter(lobby);
			}
		}
	}
}
