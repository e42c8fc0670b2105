/*
 * Handles the gacha reply. It reads a free-draw flag, a gacha type, a time and a count-prefixed
 * list of item pids, and maps each pid to the matching bag item. When the flag is set, it stores
 * the time as the free-draw time of the matching tab. A failure raises the fail event with nothing
 * read.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using System.Collections.Generic;
	using Swift.Infra;
	class QA_Gacha : IPacket
	{
		/*
		 *  Gacha RES (가챠)
		 */

		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_Gacha;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{

			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnGachaFail( );
					return;
				}
				bool bsuccess;
				bool check;						bsuccess = reader.Read( out check );				Trace.Assert( success == bsuccess );
				ushort gacha;				bsuccess = reader.Read( out gacha );				Trace.Assert( success == bsuccess );
				System.DateTime time;		bsuccess = reader.Read( out time );					Trace.Assert( success == bsuccess );
				int itemCount;				bsuccess = reader.Read( out itemCount );			Trace.Assert( success == bsuccess );
				ulong itemPid;
				var result = new List<Logic.NFeature.Item>( );
				for ( int forCount = 0; forCount < itemCount; ++forCount )
				{
					bsuccess = reader.Read( out itemPid );			Trace.Assert( success == bsuccess );
					var item = default( Logic.NFeature.Item );
					// A pid missing from the bag leaves item null, and that null is still added,
					// so the result holds one entry per pid in packet order.
					Logic.Static.Entity.User.Bag.ItemTree.TryGetValue( itemPid, out item );
					result.Add( item );
				}

				//ReadDate.
				if ( true == check )
				{
					// The ushort type is compared with each tab's enum value as an int. A type
					// matching none of the three tabs records no time.
					if ( (int)NTable.NFlyweight.NItem.NGacha.Gacha.StaticNFlyweight.GachaType.EQUIPMENT_TAP == gacha )
					{
						Logic.Static.Entity.Account.TimeRecord.GachaEquipFreeTime.dateTime = time;
					}
					else if ( (int)NTable.NFlyweight.NItem.NGacha.Gacha.StaticNFlyweight.GachaType.ARMOR_TAP == gacha )
					{
						Logic.Static.Entity.Account.TimeRecord.GachaArmorFreeTime.dateTime = time;
					}
					else if ( (int)NTable.NFlyweight.NItem.NGacha.Gacha.StaticNFlyweight.GachaType.ACC_TAP == gacha )
					{
						Logic.Static.Entity.Account.TimeRecord.GachaAccFreeTime.dateTime = time;
					}
				}

				Logic.NEvent.Static.GameItem.OnGacha( result );
			}
		}
	}
}
