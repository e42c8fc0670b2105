/*
 * Applies a potential reroll choice to an item. It reads the item pid, the new grade and a
 * count-prefixed list of option pairs, then looks for the item in the equipped slots before the
 * bag. It replaces the item's grade and options, and refreshes the battler only when the item is
 * equipped.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using System.Collections.Generic;
	using Swift.Infra;
	class QA_ChooseRevaluation : IPacket
	{
		/*
		 *  Potential Choose RES (잠재능력 재설정)
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_ChooseRevaluation;
			}
		}
		
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnChoosePotentialFail( );
					return;
				}
				bool bsuccess;
				ulong itemPid;					bsuccess = reader.Read( out itemPid );					Trace.Assert( success == bsuccess );
				int potentialGrade;				bsuccess = reader.Read( out potentialGrade );			Trace.Assert( success == bsuccess );
				int optionCount;					bsuccess = reader.Read( out optionCount );			Trace.Assert( success == bsuccess );
				short potentialOptionTypeNo;	int potentialOptionValue;
				var potentialOptionTree = new Dictionary<short, int>( );
				for ( int forCount = 0; forCount < optionCount; ++forCount )
				{
					bsuccess = reader.Read( out potentialOptionTypeNo );		Trace.Assert( success == bsuccess );
					bsuccess = reader.Read( out potentialOptionValue );			Trace.Assert( success == bsuccess );
					// A repeated option type makes Add throw, and the exception is swallowed, so
					// the first value wins: pairs (3,10) then (3,20) leave type 3 at 10.
					try
					{
						potentialOptionTree.Add( potentialOptionTypeNo, potentialOptionValue );
					}
					catch
					{
					}
				}

				var item = default( Logic.NFeature.Item );
				var equipped = false;
				var slot = default( Logic.NFeature.NProperty.Suit.Slot );
				if ( true == Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue( itemPid, out slot ) )
				{
					equipped = true;
					item = slot.Item;
				}
				// Falls back to the bag when the pid is not an equipped slot or the slot holds no
				// item.
				if ( null == item )
				{
					Logic.Static.Entity.User.Bag.ItemTree.TryGetValue( itemPid, out item );
				}
				Trace.Assert( null != item );
				item.Equip.SetPotentialGrade( potentialGrade );
				// Clearing before re-adding leaves the item with exactly the options in this
				// packet.
				item.Equip.ClearPotentialOption( );
				foreach ( var option in potentialOptionTree )
				{
					item.Equip.AddPotentialOption( option.Key, option.Value );
				}
				// Only an equipped item's change is reported to the battler.
				if ( true == equipped )
				{
					Logic.Static.Entity.User.Property.Battler.OnChanged( );
				}
				Logic.NEvent.Static.GameItem.OnChoosePotential( item );
			}
		}
	}
}
