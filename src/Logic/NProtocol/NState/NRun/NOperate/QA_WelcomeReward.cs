/*
 * Handles the welcome-reward reply. On success it reads a level, a value, a time, a key and a
 * limiter number, and upserts the account-limiter entry for the welcomeReward type at that level.
 * It then raises OnWelcomeReward with the level and value.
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
    /// [QA_WelcomeReward] 신규 유저 보상
    ///</summary>
    //  =============================================================================
    class QA_WelcomeReward : IPacket
    {
        //  =========================================================================
        public QA_WelcomeReward()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_WelcomeReward; } 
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
                // Payload order is int level, int value, DateTime, long key, long limiterNo.
                read = reader.Read(out level);

                int value;
                read = reader.Read(out value);

                DateTime dataTime;
                read = reader.Read(out dataTime);

                long key;
                read = reader.Read(out key);

                long limiterNo;
                read = reader.Read(out limiterNo);

                Trace.Assert(easily == read);

                // An entry is identified by the welcomeReward type plus the level, so each level
                // keeps at most one record through this path.
                NFeature.NProperty.AccountLimiter.Stock stock = Logic.Static.Entity.Account.AccountLimiter.Search(NFeature.NProperty.AccountLimiter.EType.welcomeReward, level);

                // A missing entry is inserted with all five values; an existing one has the same
                // four fields overwritten in place, so its type and level stay as they were.
                if (null == stock)
                    Logic.Static.Entity.Account.AccountLimiter.Insert(NFeature.NProperty.AccountLimiter.EType.welcomeReward, level, dataTime, key, value, limiterNo);
                else
                {
                    stock.key = key;
                    stock.limiterNo = limiterNo;
                    stock.value = value;
                    stock.dataTime = dataTime;
                }

                // The event fires on both the insert and the update path with the values just
                // stored.
                Logic.NEvent.Static.GameOperate.OnWelcomeReward(level, value);
            }
        }
        //  =========================================================================
    }
}
