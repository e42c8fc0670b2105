/*
 * Handles the server's disassemble response. A failed ack raises the failure event and stops;
 * otherwise the code reads counted stat option pairs into a dictionary keyed by type, then the
 * item key, and passes both to the event without changing local item state.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
	using System.Collections.Generic;
	using Swift.Infra;
	class QA_Disassemble : IPacket
	{
		/*
		 *  Disassemble RES (능력치 획득)
		 */
		public uint Code
		{
			get
			{
				return Logic.NProtocol.NCode.Game.Item.QA_Disassemble;
			}
		}
		/// <summary>
		/// The disassemble result: stat options followed by the item key.
		/// </summary>
		public void Execute( Swift.Infra.Network.Packet.Reader reader )
		{

			const bool success = true;
			using ( Code.Ack ack = new Code.Ack( reader ) )
			{
				if ( false == ack.Success )
				{
					Logic.NEvent.Static.GameItem.OnDisassembleFail( );
					return;
				}
				bool bsuccess;
				// A count of zero or less skips the loop, so the event gets an empty dictionary.
				int optionCount;				bsuccess = reader.Read( out optionCount );			Trace.Assert( success == bsuccess );
				short typeNo;					int value;
				var statusOptionTree = new Dictionary<short, int>( );
				for ( int forCount = 0; forCount < optionCount; ++forCount )
				{
					bsuccess = reader.Read( out typeNo );				Trace.Assert( success == bsuccess );
					bsuccess = reader.Read( out value );				Trace.Assert( success == bsuccess );
					// Unlike the potential handlers, a duplicate type here throws.
					statusOptionTree.Add( typeNo, value );
				}
				// The key follows every option pair in the stream, so it is read only after the
				// loop finishes.
				long itemKey;					bsuccess = reader.Read( out itemKey );					Trace.Assert( success == bsuccess );

				Logic.NEvent.Static.GameItem.OnDisassemble( statusOptionTree, itemKey );
			}
		}
	}
}
