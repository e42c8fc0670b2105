/*
 * Reads four strings and raises the custom event with the key and sub key prefixed by "c_". For
 * example, a key of "shop" becomes "c_shop", and the two param strings pass unchanged.
 */
using System;

using static Logic.NEvent.Static;

namespace Logic.NProtocol.NState.NRun.NJoin
{
	class SN_CustomEvent : IPacket
	{
		public UInt32 Code { get { return Logic.NProtocol.NCode.Game.Join.SN_CustomEvent; } }
		public SN_CustomEvent() {}

		public void Execute(Swift.Infra.Network.Packet.Reader reader)
		{
			bool read;
			string keyString;
			read = reader.Read(out keyString);
			string subKeyString;
			read = reader.Read(out subKeyString);
			string paramKeyString;
			read = reader.Read(out paramKeyString);
			string paramValueString;
			read = reader.Read(out paramValueString);

			// Only the fourth read's result is tested here, since read is reassigned after every
			// call.
			if (false == read)
			{
				Swift.Infra.Trace.Fail("SN_CustomEvent Readfail");
				return;
			}
			GameJoin.OnCustomEvent("c_" + keyString, "c_" + subKeyString, paramKeyString, paramValueString);
		}
	}
}
