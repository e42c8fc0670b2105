/*
 * Reads a count, then that many roulette records of five fields each in a fixed order, and passes
 * the list to OnReportEventRoulette.
 */
using Logic.NEvent;
using Swift.Infra.Network.Packet;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_ReportEventRoulette : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_ReportEventRoulette; } }

        public void Execute(Reader reader)
        {
            bool r;
            int count;
            r = reader.Read(out count);

            List<ReportEventRoulette> reportList = new List<ReportEventRoulette>();

            // A count of zero or less gives an empty list. For example, a count of 2 reads ten
            // fields.
            for (int i = 0; i < count; i++)
            {
				var report = new ReportEventRoulette();
				r = reader.Read(out report.Count);
				r = reader.Read(out report.RouletteIndex);
				r = reader.Read(out report.ItemCode);
				r = reader.Read(out report.ItemIndex);
				r = reader.Read(out report.StackCount);
                reportList.Add(report);
            }
            Logic.NEvent.Static.GameDevelop.OnReportEventRoulette(reportList);
        }
    }

   
}
