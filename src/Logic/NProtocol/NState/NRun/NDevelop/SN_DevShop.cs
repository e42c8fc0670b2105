/*
 * Reads an int menu id and passes it unchanged to the GameDevelop event OnDevShop.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
	class SN_DevShop : IPacket
	{
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_DevShop; } }

		public void Execute(Reader reader)
		{
            int menuId;
            bool r = reader.Read(out menuId);

            Logic.NEvent.Static.GameDevelop.OnDevShop(menuId);
		}
	}
}
