/*
 * Reads a question index from the server notice and passes it unchanged to the prevent-macro
 * event; no local state is kept.
 */
using System;

namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_PreventMacro : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_PreventMacro; } }
		public SN_PreventMacro() 
		{
		}
		
		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read;
			int questionIndex;
			read = reader.Read(out questionIndex);

			Logic.NEvent.Static.GameJoin.OnPreventMacro(questionIndex);
		}
	}
}
