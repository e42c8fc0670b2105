/*
 * Applies a mini-dungeon damage notice by reading the remaining seconds and the total damage, in
 * that order, and writing both onto the user's mini-dungeon property; no event is raised.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Logic.NFeature;



namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [SN_GainDamage]
    /// 데미지 통보 
    ///</summary>
    //  =============================================================================
    class SN_GainDamage : IPacket
    {
        //  =========================================================================
        public SN_GainDamage()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.SN_GainDamage;  }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            const bool easier = true;	// 쉬운 버전

            NFeature.User user = Logic.Static.Entity.User;

            bool read;		
             
            int remainSec;
            // remainSec comes before totalDamage in the payload; swapping these reads would store
            // each value in the other's field.
            read = reader.Read(out remainSec);

            int totalDamage;
            read = reader.Read(out totalDamage);
            Trace.Assert(easier == read);	

            user.Property.MiniDungeon.RemainSec = remainSec;
            // The value is assigned, not added, so each notice replaces the stored total. For
            // example, a notice carrying 500 after one carrying 300 leaves 500.
            user.Property.MiniDungeon.collection.TotalDamage = totalDamage;

        }
        //  =========================================================================
    }    
}
