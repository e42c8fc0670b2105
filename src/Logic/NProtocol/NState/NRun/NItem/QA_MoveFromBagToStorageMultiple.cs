/*
 * Handles the reply to moving several items from the bag to storage. A success raises an event
 * with no data, and a failure does nothing; no item state is changed here.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	class QA_MoveFromBagToStorageMultiple : IPacket
	{
		/*
		 * 보관함 다중 이동 
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_MoveFromBagToStorageMultiple;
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

				Logic.NEvent.Static.GameItem.OnMoveFromBagToStorageMultiple( );
			}
		}
	}
}
