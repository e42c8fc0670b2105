/*
 * Handles a masterpiece reply for a bag item. It reads the item pid, a binary number and a label
 * number, and resolves the binary from the item table. When the label is non-zero and the item has
 * equip data, it also reads the label options and period and replaces the item's label. Every
 * success path past the item lookup then gives listeners the item and the binary.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using System.Collections.Generic;
	using Swift.Infra;
	class QA_MasterPiece : IPacket
	{
		/*
		 * 귀속 변경
		 */
		public uint Code
		{
			get
			{
				return 268634167u;
			}
		}
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{
			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnMasterPieceFail( );
					return;
				}
				
				bool bsuccess;
				ulong itemPid;				bsuccess = reader.Read( out itemPid );			Trace.Assert( success == bsuccess );
				int binaryNo;				bsuccess = reader.Read( out binaryNo );			Trace.Assert( success == bsuccess );
				short labelNo;				bsuccess = reader.Read( out labelNo );			Trace.Assert( success == bsuccess );

				var item = default( Logic.NFeature.Item );
				// A missing item leaves this null, so there is nothing to update.
				if ( false == Logic.Static.Entity.User.Bag.ItemTree.TryGetValue( itemPid, out item ) || null == item )
					return;

				var binary = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex( binaryNo );

				// In this case the method ends before the option list and period are read; those
				// fields are read only past this check.
				if ( labelNo == 0 || item.Equip == null )
				{
					Logic.NEvent.Static.GameItem.OnMasterPiece( item, binary );
					return;
				}
				int count;
				short key;
				int option;
				bsuccess = reader.Read( out count );			Trace.Assert( success == bsuccess );
				var tree = new Dictionary<short, int>( );
				for ( int forCount = 0; forCount < count; ++forCount )
				{
					bsuccess = reader.Read( out key );		Trace.Assert( success == bsuccess );
					bsuccess = reader.Read( out option );	Trace.Assert( success == bsuccess );
					// Options are collected here and replace the item's existing ones below. A key
					// already present in this packet throws.
					tree.Add( key, option );
				}
				// The period follows the option list in the packet, so it is read only after the
				// loop.
				var labelPeriod = new Logic.NFeature.NItem.Period( reader );
				var label = Logic.NTable.NFlyweight.NMasterPiece.Label.Static.Instance.Container.SearchIndex( labelNo );
				item.Equip.LabelFlyweight = label;
				item.Equip.SetLabelPeriod( labelPeriod );
				// Clearing before copying leaves the item with exactly the label options from this
				// packet.
				item.Equip.LabelOptionTree.Clear( );
				foreach ( var next in tree )
				{
					item.Equip.LabelOptionTree.Add( next.Key, next.Value );
				}

				Logic.NEvent.Static.GameItem.OnMasterPiece( item, binary );
			}
		}
	}
}
