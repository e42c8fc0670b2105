/*
 * Reads strings until a read fails and passes them, in order, to the base event OnDebug. An empty
 * body gives an empty list, because the read is checked before the first add.
 */
using Swift.Infra.Network.Packet;
using System;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
	class SN_Debug : IPacket
	{
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_Debug; } }

		public void Execute(Reader reader)
		{
			List<String> decodeText = new List<string>();

            String text;
			bool r = reader.Read(out text);
            while (r)
            {
                decodeText.Add(text);

                r = reader.Read(out text);
            }
            
            Logic.NEvent.Static.Base.OnDebug(decodeText);
		}
	}
}
