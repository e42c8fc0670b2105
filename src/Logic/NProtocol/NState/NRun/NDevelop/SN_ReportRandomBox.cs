/*
 * Decodes a run of seven-field random box records with no count prefix, collects them into a list
 * and passes the list to GameDevelop.OnReportRandomBox.
 */
#region

using System.Collections.Generic;
using Logic.NEvent;
using static Logic.NEvent.Static;
using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    internal class SN_ReportRandomBox : IPacket
    {
        public SN_ReportRandomBox()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Develop.SN_ReportRandomBox; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            var lastPick = new List<ReportRandomBox>();

            while (true)
            {
                var random = new ReportRandomBox();

                // The first field of each record doubles as the end marker: a failed useItemCode
                // read ends the loop and drops the half-built record. The six reads after it are
                // not tested, so the field order must match the sender exactly.
                if (!reader.Read(out random.useItemCode))
                    break;

                reader.Read(out random.useItemIndex);
                reader.Read(out random.resultItemCode);
                reader.Read(out random.resultItemIndex);
                reader.Read(out random.totalCount);
                reader.Read(out random.drawCount);
                reader.Read(out random.stackCount);

                lastPick.Add(random);
            }

            GameDevelop.OnReportRandomBox(lastPick);
        }
    }
}
