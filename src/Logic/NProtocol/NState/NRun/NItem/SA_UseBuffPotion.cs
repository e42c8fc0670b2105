/*
 * Handles the buff potion reply: only a failed status is acted on, passing the ack's error to the
 * failure event. Success does nothing in this handler.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SA_UseBuffPotion : IPacket
	{
		public SA_UseBuffPotion() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SA_UseBuffPotion; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					Logic.NEvent.Static.GameItem.OnUseBuffPotionFail(ack.Error);
					return;
				}
			}
		}
	}
}
