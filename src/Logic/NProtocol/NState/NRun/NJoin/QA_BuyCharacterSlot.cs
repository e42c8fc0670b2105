/*
 * Handles the buy-character-slot reply by reading only its status. Both success and failure return
 * without further work here.
 */
namespace Logic.NProtocol.NState.NRun.NJoin
{
	class QA_BuyCharacterSlot : IPacket
	{
		public QA_BuyCharacterSlot() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Join.QA_BuyCharacterSlot; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					return;
				}
			}
		}
	}
}
