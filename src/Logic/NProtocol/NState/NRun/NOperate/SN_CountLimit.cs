/*
 * Handles a count-limit notice. It reads an id, a count and two times, and upserts the account's
 * CountLimit stock for that id. It then raises OnUpdateCountLimit with the id and count.
 */
using System;
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;
using NEvent = Logic.NEvent;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [SN_CountLimit] 기록한정
    ///</summary>
    //  =============================================================================
    class SN_CountLimit : IPacket
    {
        //  =========================================================================
        public SN_CountLimit()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.SN_CountLimit; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool easily = true;	// 쉬운 버전

            bool read;

            int id;
            // Payload order is int id, int count, DateTime initialTime, DateTime enableTime.
            read = reader.Read(out id);

            int count;
            read = reader.Read(out count);

            DateTime initialTime;
            read = reader.Read(out initialTime);

            DateTime enableTime;
            read = reader.Read(out enableTime);                       

            Trace.Assert(easily == read);


            NFeature.NProperty.CountLimit.Stock info = null;
            Logic.Static.Entity.Account.CountLimit.StockTree.TryGetValue(id, out info);

            // A missing id gets a new Stock, which is added to the tree before its fields are set.
            // Because the tree holds that same object, the assignments below still update the
            // stored entry.
            if (null == info)
            {
                info = new NFeature.NProperty.CountLimit.Stock();
                Logic.Static.Entity.Account.CountLimit.StockTree.Add(id, info);
            }
            // Every field is overwritten on each notice, so a repeat notice for id 7 with count 3
            // replaces whatever count 7 held before.
            info.index = id;
            info.count = count;
            info.initialTime = initialTime;
            info.enableTime = enableTime;

            // The event carries only the id and count; the times are reachable through the stored
            // stock.
            Logic.NEvent.Static.GameOperate.OnUpdateCountLimit(id, count);
        }
        //  =========================================================================
    }
}
