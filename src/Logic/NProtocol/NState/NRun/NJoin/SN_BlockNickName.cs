/*
 * Reads a character number from the server notice and passes it to the block-nickname event; no
 * client state is changed here.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_BlockNickName : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_BlockNickName; } }
		public SN_BlockNickName() 
		{
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool checker = true;
			
			long charNo;
			bool read = reader.Read(out charNo); Swift.Infra.Trace.Assert(checker == read);
			Logic.NEvent.Static.GameJoin.OnBlockNickName(charNo);

		}
	}
}
