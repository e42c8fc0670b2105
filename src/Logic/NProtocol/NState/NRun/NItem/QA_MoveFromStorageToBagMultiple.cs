/*
 * Handles the reply to moving several items from storage to the bag. A success raises an event
 * with no data, and a failure does nothing; no item state is changed here.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class QA_MoveFromStorageToBagMultiple : IPacket
	{
		/*
		 * 가방 다중 이동 
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_MoveFromStorageToBagMultiple;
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

				Logic.NEvent.Static.GameItem.OnMoveFromStorageToBagMultiple( );
			}
		}
	}
}
