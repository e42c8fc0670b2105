/*
 * Handles the level-reward history reply. On a successful ack the account's LevelRewardHistory
 * deserializes the payload, then OnLevelRewardOpen fires; a failure returns silently.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_ReadLevelReward] 레벨 보상
    ///</summary>
    //  =============================================================================
    class QA_ReadLevelReward : IPacket
    {
        //  =========================================================================
        public QA_ReadLevelReward()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadLevelReward; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {                
                if (false == ack.Success)
                    return;

                // Here the whole history is read from the payload, whereas the claim reply adds a
                // single level through SetStock.
                Logic.Static.Entity.Account.LevelRewardHistory.Deserialize(reader);

                // The event fires only after the history is filled, so the opened view can read
                // current data.
                Logic.NEvent.Static.GameOperate.OnLevelRewardOpen();
            }
        }
        //  =========================================================================
    }
}
