/*
 * Reads groups until a group count can no longer be read. Each group holds a count, a bonus flag
 * shared by all its records, and that many seven-field records. The result is a list of lists, one
 * inner list per group, and it is passed to OnReportGacha.
 */
using Logic.NEvent;
using Swift.Infra.Network.Packet;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_ReportGacha : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_ReportGacha; } }

        public void Execute(Reader reader)
        {
            List<List<ReportGacha>> reportList = new List<List<ReportGacha>>();
            while (true)
            {
                int count;
                bool r = reader.Read(out count);
                // The end of the data is detected only at a group boundary. For example, two
                // groups of 3 and 1 records read 2 counts, 2 flags and 28 fields.
                if (false == r)
                    break;

                bool bonus;
                r = reader.Read(out bonus);

                List<ReportGacha> tempReportList = new List<ReportGacha>();
                for (int i = 0; i < count; i++)
                {
					var report = new ReportGacha();
					report.bonus = bonus;
					r = reader.Read(out report.useItemCode);
					r = reader.Read(out report.useItemIndex);

					r = reader.Read(out report.resultItemCode);
					r = reader.Read(out report.resultItemIndex);
					r = reader.Read(out report.totalCount);
					r = reader.Read(out report.drawCount);
					r = reader.Read(out report.stackCount);
                    tempReportList.Add(report);
                }
                reportList.Add(tempReportList);
            }

            Logic.NEvent.Static.GameDevelop.OnReportGacha(reportList);
        }
	}
}
