/*
 * Reads seven-field records until the first field of a record cannot be read, then passes the
 * collected records to OnReportGoldApple. An empty body gives an empty list.
 */
using Logic.NEvent;
using Swift.Infra.Network.Packet;
using System.Collections.Generic;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_ReportGoldApple : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_ReportGoldApple; } }

        public void Execute(Reader reader)
        {
			List<ReportGoldApple> reportList = new List<ReportGoldApple>();
			while (true)
			{
				var report = new ReportGoldApple();
				bool r = reader.Read(out report.useItemCode);
				// The record whose first field failed to read is dropped, so only records that
				// started with a successful read are added.
				if (false == r)
					break;
				r = reader.Read(out report.useItemIndex);
				r = reader.Read(out report.resultItemCode);
				r = reader.Read(out report.resultItemIndex);
				r = reader.Read(out report.totalCount);
				r = reader.Read(out report.drawCount);
				r = reader.Read(out report.stackCount);
				reportList.Add(report);
			}
			Logic.NEvent.Static.GameDevelop.OnReportGoldApple(reportList);
		}
    }
}
