/*
 * Reads strings one after another, adding each to a list, until a read returns false. It then
 * passes the list, in read order, to OnCheat.
 */
using Swift.Infra.Network.Packet;
using System;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
	class SN_Cheat : IPacket
	{
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_Cheat; } }

		public void Execute(Reader reader)
		{
			bool r;

            List<String> decodeText = new List<string>();
            
            String text;
            
            r = reader.Read(out text);
            do
            {
                decodeText.Add(text);

                r = reader.Read(out text);
            } while (r);

            Logic.NEvent.Static.GameDevelop.OnCheat(decodeText);
		}
	}
}
