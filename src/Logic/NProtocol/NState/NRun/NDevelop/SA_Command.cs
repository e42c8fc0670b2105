/*
 * Reads pairs of a byte and a string until a read fails. It keeps only the strings, in order, and
 * passes them to OnCommand if the GameDevelop event is set.
 */
using Swift.Infra.Network.Packet;
using System;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SA_Command : IPacket
    {
        public uint Code { get { return 268632065u; } }

        public void Execute(Reader reader)
        {
            List<String> decodeText = new List<string>();

            String text;
            byte isSet;
            // The byte of each pair is discarded. Inside the loop, a pair is added only if both of
            // its reads succeed.
            bool successDecode = reader.Read(out isSet);
            successDecode = reader.Read(out text);
            while(successDecode)
            {
                decodeText.Add(text);
                successDecode = reader.Read(out isSet);
                if(successDecode)
                    successDecode = reader.Read(out text);
            }

            if (Logic.NEvent.Static.GameDevelop != null)
                Logic.NEvent.Static.GameDevelop.OnCommand(decodeText);
        }
    }
}
