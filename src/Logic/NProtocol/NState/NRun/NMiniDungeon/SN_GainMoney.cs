/*
 * Applies a mini-dungeon currency notice the same way as the experience notice. It reads the
 * remaining seconds, the base money and the bonus money, stores them on the user's mini-dungeon
 * property, then passes the remaining seconds and the combined amount to OnGainMoney if a listener
 * exists.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Logic.NEvent;
using Logic.NFeature.NProperty;



namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [SN_GainMoney] 재화 획득 통보
    ///</summary>
    //  =============================================================================
    class SN_GainMoney : IPacket
    {
        //  =========================================================================
        public SN_GainMoney()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.SN_GainMoney;  }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            const bool easier = true;	// 쉬운 버전

            bool read;		

            int remainSec;
            read = reader.Read(out remainSec);

            int money;
            read = reader.Read(out money);

            int moneyBuff;
            read = reader.Read(out moneyBuff);

            Trace.Assert(easier == read);	

            NFeature.User user = Logic.Static.Entity.User;
            user.Property.MiniDungeon.RemainSec = remainSec;
            NFeature.NProperty.MiniDungeon.Collection collection = user.Property.MiniDungeon.collection;


            // Base and bonus amounts stay separate in the collection; only the event receives
            // their combined value.
            collection.Money = money;
            collection.MoneyBuff = moneyBuff;

            // For example, money 1000 with moneyBuff 250 yields a total of 1250 for the event.
            int total = money + moneyBuff;

            // The property has already been updated above, so skipping the event when no listener
            // is attached loses no state.
            if (null == Logic.NEvent.Static.GameMiniDungeon)
                return;
            Logic.NEvent.Static.GameMiniDungeon.OnGainMoney(remainSec, total);

        }
        //  =========================================================================
    }
}
