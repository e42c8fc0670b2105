/*
 * Handles the roulette data reply. On a failed ack it reports false through OnReadEventRoulette.
 * On success it lets the EventRoulette dynamic table deserialize the payload, then reports true.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;
using Logic.NTable.NDynamic;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_ReadEventRoulette] 
    ///</summary>
    //  =============================================================================
    public class QA_ReadEventRoulette : IPacket
    {
        //  =========================================================================
        public QA_ReadEventRoulette()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadEventRoulette; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameOperate.OnReadEventRoulette(false);
                    return;
                }
                // EventRoulette resolves through the using for Logic.NTable.NDynamic; the table is
                // filled before the success event so listeners see the current data.
                EventRoulette.Deserialize(reader);

                Logic.NEvent.Static.GameOperate.OnReadEventRoulette(true); 
			}
        }
        //  =========================================================================
    }
}
