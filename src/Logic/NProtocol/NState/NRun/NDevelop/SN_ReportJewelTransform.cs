/*
 * Decodes a jewel transform report and forwards it to GameDevelop.OnReportJewelTransform. The
 * report is a leading string, a resend count, and then a count-prefixed list of records. Each
 * record holds a result item code, a result item index and a stack count.
 */
#region

using System.Collections.Generic;
using Logic.NEvent;
using static Logic.NEvent.Static;
using UnityEngine;

#endregion

namespace Logic.NProtocol.NState.NRun.NDevelop
{
    internal class SN_ReportJewelTransform : IPacket
    {
        public SN_ReportJewelTransform()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Develop.SN_ReportJewelTransform; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            string Param1;
            // Only this first read can stop the packet; when the string is missing, nothing is
            // reported.
            if (!reader.Read(out Param1))
                return;

            int reSendCount;
            bool __state = reader.Read(out reSendCount);
            __state = reader.Read(out int count);
            var transformedList = new List<ReportJewelTransform>();

            // This list is sized by the explicit count rather than read until failure. A count of
            // 0 or below gives an empty list, and each pass reads three fields in a fixed order.
            for (int i = 0; i < count; i++)
            {
                var item = new ReportJewelTransform();
                __state = reader.Read(out item.ResultItemCode);
                __state = reader.Read(out item.ResultItemIndex);
                __state = reader.Read(out item.StackCount);
                transformedList.Add(item);
            }

            GameDevelop.OnReportJewelTransform(Param1, reSendCount, transformedList);
        }
    }
}
