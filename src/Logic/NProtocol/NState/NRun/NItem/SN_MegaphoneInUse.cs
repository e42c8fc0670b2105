/*
 * Reacts to the megaphone-in-use notice only when its status is a failure, forwarding the error to
 * the failure event. A success status does nothing.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class SN_MegaphoneInUse : IPacket
	{
		public SN_MegaphoneInUse() {}

		public uint Code { get { return Logic.NProtocol.NCode.Game.Item.SN_MegaphoneInUse; } }
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			using (var ack = new Code.Ack(reader))
			{
				if (false == ack.Success)
				{
					Logic.NEvent.Static.GameItem.OnMegaphoneInFail(ack.Error);
					return;
				}
			}
		}
	}
}
