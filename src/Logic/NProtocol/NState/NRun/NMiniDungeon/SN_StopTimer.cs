/*
 * Handles the mini-dungeon timer-stop notice. It reads the remaining seconds, stores them on the
 * user's mini-dungeon property, then raises OnStopTimer for an attached listener.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NProtocol.NState.NRun.NMiniDungeon;

namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [SN_StopTimer] 미니 던전 타이머 정지
    ///</summary>
    //  =============================================================================
    class SN_StopTimer : IPacket
    {
        //  =========================================================================
        public SN_StopTimer()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.SN_StopTimer;  }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            const bool easier = true;	// 쉬운 버전

            bool read;												
            int remainSec;
            read = reader.Read(out remainSec);

            Trace.Assert(easier == read);	

            NFeature.User user = Logic.Static.Entity.User;
            // The value is written before the event, so the stored remaining time already comes
            // from this notice when the listener runs.
            user.Property.MiniDungeon.RemainSec = remainSec;

            if (null == Logic.NEvent.Static.GameMiniDungeon)
                return;
            // Unlike the play-time start notice, this event passes no arguments; the remaining
            // time is available only through the property set above.
            Logic.NEvent.Static.GameMiniDungeon.OnStopTimer();
        }
        //  =========================================================================
    }
}
