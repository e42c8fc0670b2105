/*
 * Handles the server's reply to a mini-dungeon open request. After a successful ack it reads the
 * start flag, the level range, the ticket count and the remaining time. It caches the ticket count
 * and the remaining time on the user's mini-dungeon property, then raises OnOpen with all five
 * values. A failed ack returns without touching state or raising an event.
 */
using Swift.Infra;
using Swift.Infra.Network;
using Logic.NEvent;
using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [QA_Open] 오픈 (왕복)
    ///</summary>
    //  =============================================================================
    class QA_Open : IPacket
    {
        //  =========================================================================
        public QA_Open()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.QA_Open;  }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            const bool easy = true;	// 쉬운 버전

            // The Ack is built from the same reader before any payload read, so the fields below
            // are read from the data that follows it.
            using(Code.Ack ack = new Code.Ack(reader)) 
            {
                if (!ack.Success) return;

                bool read;
				bool start;
                // Wire order is start, startLv, remainTicket, remainSec, endLv, and these reads
                // must stay in that order.
                read = reader.Read( out start );					

                int startLv;
                read = reader.Read( out startLv );	

                int remainTicket;
                read = reader.Read(out remainTicket);

                int remainSec;
                read = reader.Read(out remainSec);

                int endLv;
                read = reader.Read( out endLv );	

                Trace.Assert(easy == read);	


                NFeature.User user = Logic.Static.Entity.User;
                user.Property.MiniDungeon.RemainSec = remainSec;
                user.Property.MiniDungeon.RemainTicket = remainTicket;

                // The argument order differs from the wire order: endLv sits next to startLv, and
                // remainSec comes before remainTicket.
                Logic.NEvent.Static.GameMiniDungeon.OnOpen(start, startLv, endLv, remainSec, remainTicket);
            }
        }
        //  =========================================================================
    }
}
