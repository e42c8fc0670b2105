/*
 * Reads a single jewel combine report of six fields. If the first field is missing, it returns
 * without raising OnReportJewelCombine; otherwise it passes the filled report on.
 */
using Logic.NEvent;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    class SN_ReportJewelCombine : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Develop.SN_ReportJewelCombine; } }

        public void Execute(Reader reader)
        {
			ReportJewelCombine report = new ReportJewelCombine();

			bool r = reader.Read(out report.CommandItem);

			if (false == r)
				return;
			r = reader.Read(out report.Count);
			r = reader.Read(out report.SuccessCount);
			r = reader.Read(out report.FailCount);
			r = reader.Read(out report.ResultItemCode);
			r = reader.Read(out report.ResultItemIndex);

			Logic.NEvent.Static.GameDevelop.OnReportJewelCombine(report);
		}
    }
}
