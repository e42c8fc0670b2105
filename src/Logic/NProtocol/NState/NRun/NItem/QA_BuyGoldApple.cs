/*
 * Handles the golden apple purchase reply by reading a count-prefixed list of int item ids and
 * passing the whole list to listeners. A failed reply returns without raising any event.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using System.Collections.Generic;
	using Swift.Infra;
	/*
		namespace Iten
		{
			namespace QA
			{
				아이템 획득/사용
				struct BuyGoldApple
				{
					err   result;					// 구매 결과
				}
			}
		}
	*/
	class QA_BuyGoldApple : IPacket
	{
		/*
		 * 황금사과 구매 응답 
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_BuyGoldApple;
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
				// The count drives the loop, so a count of zero or below gives an empty list that
				// is still passed to the event.
				int accessSlotListCount;								bsuccess = reader.Read( out accessSlotListCount );			Trace.Assert( success == bsuccess );
				List<int> itemUidList = new List<int>( );
				for ( int forCount = 0; forCount < accessSlotListCount; ++forCount )
				{
					int itemUid;
					bsuccess = reader.Read( out itemUid );					Trace.Assert( success == bsuccess );
					itemUidList.Add( itemUid );
				}

				Logic.NEvent.Static.GameItem.OnBuyGoldApple( itemUidList );
			}
		}
	}

}
