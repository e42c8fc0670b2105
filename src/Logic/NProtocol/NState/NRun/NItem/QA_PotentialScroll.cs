/*
 * Applies a potential upgrade scroll result. It reads the item pid, a success flag, the grade and
 * a count-prefixed option list, then finds the item among the equipped slots or else in the bag.
 * When the flag is false, the event is raised with the item unchanged. Otherwise the item's valued
 * flag is cleared and its grade and options are replaced.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using System.Collections.Generic;
	using Swift.Infra;
	class QA_PotentialScroll : IPacket
	{
		/*
		 * 잠재능력 업그레이드 주문서 응답
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_PotentialScroll;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnPotentialScrollFail( );
					return;
				}
				bool bsuccess;
				ulong itemPid;					bsuccess = reader.Read( out itemPid );			Trace.Assert( success == bsuccess );
				bool isSuccess;					bsuccess = reader.Read( out isSuccess );		Trace.Assert( success == bsuccess );
				int potentialGrade;				bsuccess = reader.Read( out potentialGrade );	Trace.Assert( success == bsuccess );
				int optionCount;				bsuccess = reader.Read( out optionCount );		Trace.Assert( success == bsuccess );
				short potentialOptionTypeNo;	int potentialOptionValue;
				var potentialOptionTree = new Dictionary<short, int>( );
				for ( int forCount = 0; forCount < optionCount; ++forCount )
				{
					bsuccess = reader.Read( out potentialOptionTypeNo );		Trace.Assert( success == bsuccess );
					bsuccess = reader.Read( out potentialOptionValue );			Trace.Assert( success == bsuccess );
					// A repeated option type throws on Add and is ignored, so the first value read
					// for that type is kept.
					try
					{
						potentialOptionTree.Add( potentialOptionTypeNo, potentialOptionValue );
					}
					catch
					{
					}
				}
				Trace.Assert( success == bsuccess );

				Logic.NFeature.Item item = null;
				bool is_equipped = false;
				var slot = default( Logic.NFeature.NProperty.Suit.Slot );
				if ( true == Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue( itemPid, out slot ) )
				{
					is_equipped = true;
					item = slot.Item;
				}
				if ( null == item )
				{
					Logic.Static.Entity.User.Bag.ItemTree.TryGetValue( itemPid, out item );
				}
				Trace.Assert( null != item );
				// The grade and option list are read even on a failed scroll, so the packet is
				// fully consumed before this early return.
				if ( false == isSuccess )
				{
					Logic.NEvent.Static.GameItem.OnPotentialScroll( item, isSuccess );
					return;
				}
				// Only an equipped item's change is reported to the battler.
				if ( true == is_equipped )
				{
					Logic.Static.Entity.User.Property.Battler.OnChanged( );
				}
				item.Equip.SetValued( false );
				item.Equip.SetPotentialGrade( potentialGrade );
				// Clearing first leaves the item with exactly the options from this packet.
				item.Equip.ClearPotentialOption( );
				foreach ( var option in potentialOptionTree )
				{
					item.Equip.AddPotentialOption( option.Key, option.Value );
				}
				Logic.NEvent.Static.GameItem.OnPotentialScroll( item, isSuccess );
			}
		}
	}
}
