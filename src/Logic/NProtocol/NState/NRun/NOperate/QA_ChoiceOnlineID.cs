/*
 * Handles the reply to choosing an online ID. A failed ack forwards its error code to
 * OnChoiceOnlineIDFail. A success reads a stock type, the ID string and a time, stores them as the
 * account's association stock, and raises OnChoiceOnlineID.
 */
using System;
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;

namespace Logic.NProtocol.NState.NRun.NOperate
{ 
    //  =============================================================================
    ///<summary>
    /// [QA_ChoiceOnlineID]
    ///</summary>
    //  =============================================================================
    class QA_ChoiceOnlineID : IPacket
    {
        //  =========================================================================
        public QA_ChoiceOnlineID()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ChoiceOnlineID; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameOperate.OnChoiceOnlineIDFail(ack.Error);
                    return;
                }

                bool read;

                byte stockType;
                // Read order is byte type, string ID, DateTime, which matches the record in the
                // association reply's single-record branch.
                read = reader.Read(out stockType);

                string mapleID;
                read = reader.Read(out mapleID);

                DateTime dataTime;
                read = reader.Read(out dataTime);


                // The record is stored before the event so the listener reads the new association
                // data.
                Logic.Static.Entity.Account.Association.SetStock(stockType, mapleID, dataTime);
               
                Logic.NEvent.Static.GameOperate.OnChoiceOnlineID();
            }

        }
        //  =========================================================================
    }
}
