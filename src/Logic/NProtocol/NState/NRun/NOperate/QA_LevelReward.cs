/*
 * Handles the level-reward claim reply. On a successful ack it reads the claimed level and records
 * it in the account's level-reward history. It then looks up that level's entry in the
 * level-reward table and passes it to OnLevelReward. A failed ack returns without any event.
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
    /// [QA_LevelReward] 레벨 보상
    ///</summary>
    //  =============================================================================
    class QA_LevelReward : IPacket
    {
        //  =========================================================================
        public QA_LevelReward()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_LevelReward; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool easily = true;            

            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                    return;

                bool read;

                int level;
                read = reader.Read(out level);

                Trace.Assert(easily == read);		

                // The history is updated before the event, so the listener sees the level already
                // recorded.
                Logic.Static.Entity.Account.LevelRewardHistory.SetStock(level);

                var container = NTable.NFlyweight.NLevelReward.LevelReward.Static.Instance.Container;
                // SearchIndex is keyed on the level read above; whatever the container returns for
                // that level, including for a level absent from the table, goes to the event
                // unchanged.
                NTable.NFlyweight.NLevelReward.LevelReward.Flyweight flyweight = container.SearchIndex(level);
	


                Logic.NEvent.Static.GameOperate.OnLevelReward(true, true, flyweight); 

            }
        }
        //  =========================================================================
    }
}
