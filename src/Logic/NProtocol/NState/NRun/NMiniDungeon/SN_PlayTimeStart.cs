/*
 * Handles the mini-dungeon play-time start notice. It reads the remaining seconds, stores them on
 * the user's mini-dungeon property and, if a mini-dungeon listener is attached, passes the same
 * value to OnPlayTimeStart.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Logic.NEvent;

using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [SN_PlayTimeStart]
    /// 플레이 시간 시작 통보
    ///</summary>
    //  =============================================================================
    class SN_PlayTimeStart : IPacket
    {
        //  =========================================================================
        public SN_PlayTimeStart()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.SN_PlayTimeStart;  }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            const bool easier = true;	// 쉬운 버전

            NFeature.User user = Logic.Static.Entity.User;
            bool read;		

            int remainSec;
            // The payload carries only this one field, so the assertion below checks this single
            // read.
            read = reader.Read(out remainSec);


            Trace.Assert(easier == read);	

            // The value is stored before the listener check, so it is kept even when no listener
            // is attached.
            user.Property.MiniDungeon.RemainSec = remainSec;

            if (null == Logic.NEvent.Static.GameMiniDungeon)
                return;
            Logic.NEvent.Static.GameMiniDungeon.OnPlayTimeStart(remainSec);
        }
        //  =========================================================================
    }
}
