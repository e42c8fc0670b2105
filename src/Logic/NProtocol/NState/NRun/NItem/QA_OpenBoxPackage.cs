/*
 * Handles the reply to opening a package-type box. Only a success raises an event, and nothing
 * beyond the ack is read.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class QA_OpenBoxPackage : IPacket
	{
		/*
		 * 오픈상자 패키지타입 상자 개폐 응답
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_OpenBoxPackage;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					return;
				}
				Logic.NEvent.Static.GameItem.OnOpenBoxPackage( );
			}
		}
	}
}
