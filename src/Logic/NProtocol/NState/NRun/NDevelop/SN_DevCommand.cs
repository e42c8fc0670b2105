/*
 * Decodes a developer command notification made of one int code and any number of strings, and
 * hands both to GameDevelop.OnDevCommand.
 */
#region

using System.Collections.Generic;
using Logic.NEvent;
using static Logic.NEvent.Static;
using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    internal class SN_DevCommand : IPacket
    {
        public SN_DevCommand()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Develop.SN_DevCommand; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            var Param2 = new List<string>();

            bool __state = reader.Read(out int code);
            // No string count is sent. The loop ends at the first failed read, so a payload of
            // "a", "b" and then nothing yields a two-item list, and no strings at all yields an
            // empty list.
            while (true)
            {
                __state = reader.Read(out string param2);

                if (!__state)
                    break;

                Param2.Add(param2);
            }

            GameDevelop.OnDevCommand(code, Param2);
        }
    }
}
