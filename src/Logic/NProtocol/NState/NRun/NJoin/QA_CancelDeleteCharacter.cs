/*
 * Cancels a pending character deletion. The reply carries the character number, and if the account
 * holds that character, its join flag is cleared and its leave time is reset to DateTime.MinValue.
 */
namespace Logic.NProtocol.NState.NRun.NJoin
{
	class QA_CancelDeleteCharacter : IPacket
	{
		public QA_CancelDeleteCharacter() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Join.QA_CancelDeleteCharacter; } }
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
				long no;
				deserializeReturn = reader.Read(out no);
				Swift.Infra.Trace.Assert(OK == deserializeReturn);

				Logic.NFeature.Account.CharacterData data;
				if (Logic.Static.Entity.Account.CharacterTree.TryGetValue(no, out data))
				{
					data.joinFlag = false;
					data.leaveTime = System.DateTime.MinValue;
				}
			
				// The event fires even when the number is not in the account's character tree.
				Logic.NEvent.Static.GameJoin.OnCancelDeleteCharacter(no);
			}
		}
	}
}
