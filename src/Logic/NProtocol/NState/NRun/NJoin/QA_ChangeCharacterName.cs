/*
 * Applies a character rename reply. It reads the character number and new name, and sets the name
 * on that character's player property when the account knows the number. The rename event is
 * raised in either case.
 */
namespace Logic.NProtocol.NState.NRun.NJoin
{
	class QA_ChangeCharacterName : IPacket
	{
		public QA_ChangeCharacterName() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Join.QA_ChangeCharacterName; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			const bool OK = true;
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
		
				var deserializeReturn = false;
				var no = (long)0;
				var name = string.Empty;
				deserializeReturn = reader.Read(out no);
				deserializeReturn = reader.Read(out name);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);

				Logic.NFeature.Account.CharacterData data = null;
				if (Logic.Static.Entity.Account.CharacterTree.TryGetValue(no, out data))
				{
					data.character.Property.Player.SetCharName(name);
				}

				Logic.NEvent.Static.GameJoin.OnChangeCharacterName(no, name);
			}
		}
	}
}
