/*
 * Handles the event-roulette spin reply. A failed ack reports failure with zero sub type and
 * reward. A success reads the sub type, the reward and a time, records the sub type and time in
 * the account's roulette time record, and reports success with the sub type and reward.
 */
using System;
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using Logic.NTable.NDynamic;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_EventRoulette]
    ///</summary>
    //  =============================================================================
    public class QA_EventRoulette : IPacket
    {
        //  =========================================================================
        public QA_EventRoulette()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_EventRoulette; }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {		
            const bool easily = true;

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    // Zeros are passed for the sub type and reward because no payload is read on
                    // failure.
                    Logic.NEvent.Static.GameOperate.OnEventRouletteResult(false, 0, 0);
                    return;
                }
                bool read;

                ushort subType;
                // Payload order is ushort subType, int reward, DateTime.
                read = reader.Read(out subType);

                int reward;
                read = reader.Read(out reward);

                DateTime dateTime;
                read = reader.Read(out dateTime);

                Trace.Assert(easily == read);

                // Success
                Logic.Static.Entity.Account.TimeRecord.EventRoulette.subType = subType;
                // Only the sub type and the time are kept on the account; the reward goes to the
                // event and is not stored here.
                Logic.Static.Entity.Account.TimeRecord.EventRoulette.dateTime = dateTime;


                Logic.NEvent.Static.GameOperate.OnEventRouletteResult(true, subType, reward);
            }
        }
        //  =========================================================================




    }
}
