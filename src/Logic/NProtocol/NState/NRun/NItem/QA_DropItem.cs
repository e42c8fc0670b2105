/*
 * Handles the item delete reply. On success it reads the item number and raises the drop event,
 * and a failure returns silently; the bag itself is not changed here.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using Swift.Infra;
	class QA_DropItem : IPacket
	{
		/*
		 * 아이템 삭제 응답 
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_DropItem;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					return;
				}

				bool bsuccess;
				int itemNo;									bsuccess = reader.Read( out itemNo );					Trace.Assert( success == bsuccess );

				Logic.NEvent.Static.GameItem.OnDropItem( itemNo );
			}
		}
	}
}
