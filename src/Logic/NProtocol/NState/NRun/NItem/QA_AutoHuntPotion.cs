/*
 * Handles the server's reply to registering an auto-hunt potion. A failure passes the error code
 * to the fail event, and a success reads the potion slot number and the item number and raises the
 * success event.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using Swift.Infra;
	class QA_AutoHuntPotion : IPacket
	{
		/*
		 * 자동 사냥 포션 등록 응답
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_AutoHuntPotion;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnAutoHuntPotionFail( ack.Error );
					return;
				}
				bool bsuccess;
				//포션 슬롯 넘버.
				int potionSlotNo;		bsuccess = reader.Read( out potionSlotNo );
				//포션 전시 아이템 넘버.
				int itemNo;				bsuccess = reader.Read( out itemNo );			Trace.Assert( success == bsuccess );

				// No local state is changed here; listeners get the two numbers exactly as read.
				Logic.NEvent.Static.GameItem.OnAutoHuntPotion( potionSlotNo, itemNo );
			}
		}
	}

}
