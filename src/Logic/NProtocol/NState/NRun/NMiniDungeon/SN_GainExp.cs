/*
 * Applies a mini-dungeon experience notice. It reads the remaining seconds, the base experience
 * and the bonus experience, and stores them on the user's mini-dungeon property and its
 * collection. It then reports their sum to the mini-dungeon listener when one is attached.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Logic.NEvent;
using Logic.NFeature.NProperty;



namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [SN_GainExp] 경험치 획득 통보
    ///</summary>
    //  =============================================================================
    class SN_GainExp : IPacket
    {
        //  =========================================================================
        public SN_GainExp()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.SN_GainExp; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            const bool easier = true;	// 쉬운 버전

            bool read;

            int remainSec;
            read = reader.Read(out remainSec);

            int exp;
            read = reader.Read(out exp);

            int expBuff;
            read = reader.Read(out expBuff);

            Trace.Assert(easier == read);

            NFeature.User user = Logic.Static.Entity.User;
            user.Property.MiniDungeon.RemainSec = remainSec;
            NFeature.NProperty.MiniDungeon.Collection collection = user.Property.MiniDungeon.collection;


            // Base and bonus are kept as separate values in the collection, while the event below
            // receives only their sum.
            collection.Exp = exp;
            collection.ExpBuff = expBuff;

            // This sum is passed to OnGainExp; for example, exp 100 and expBuff 20 give a total of
            // 120.
            int total = exp + expBuff;

            // State is written before this check, so the property stays current even when no
            // listener is attached.
            if (null == Logic.NEvent.Static.GameMiniDungeon)
                return;
            Logic.NEvent.Static.GameMiniDungeon.OnGainExp(remainSec, total);
        }
        //  =========================================================================
    }   
}
