/*
 * Handles the mini-dungeon result notice by passing the whole remaining payload to the user's
 * mini-dungeon property to deserialize, then signalling OnResult to an attached listener.
 */
using Swift.Infra.Network;
using Logic.NEvent;

using Logic.NFeature;

namespace Logic.NProtocol.NState.NRun.NMiniDungeon
{
    //  =============================================================================
    ///<summary>
    /// [SN_Result] 미니 던전 결과
    ///</summary>
    //  =============================================================================
    class SN_Result : IPacket
    {
        //  =========================================================================
        public SN_Result()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.MiniDungeon.SN_Result;  }
        }
        //  =========================================================================
        public void	Execute( Swift.Infra.Network.Packet.Reader reader )
        {
            NFeature.User user = Logic.Static.Entity.User;
            // The field layout is set by the property's Deserialize, not here; the listener is
            // called only after it returns, so it sees the updated result.
            user.Property.MiniDungeon.Deserialize(reader);

            // The listener is notified only when attached, like the other mini-dungeon notices.
            if (Logic.NEvent.Static.GameMiniDungeon != null)
                Logic.NEvent.Static.GameMiniDungeon.OnResult();
        }
        //  =========================================================================
    } 
}
