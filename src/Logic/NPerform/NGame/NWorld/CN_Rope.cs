/*
 * Sends a warp index, a vertical position y and a caller tick under the World CN_Rope code. Send
 * builds the command and executes it immediately.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_Rope : ICommand
    {
        ushort warpIndex;
        int y;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_Rope(ushort warpIndex, int y, ulong tick)
        {
            this.warpIndex = warpIndex;
            this.y = y;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                // The tick is not part of the description.
                return String.Format("World.CN_Rope {0} / {1}", warpIndex, y);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_Rope);
            // The wire order is tick, warpIndex, y, which differs from the constructor order of
            // warpIndex, y, tick.
            w.Write(tick);
            w.Write(warpIndex);
            w.Write(y);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(ushort warpIndex, int y, ulong tick)
        {
            CN_Rope c = new CN_Rope(warpIndex, y, tick);
            c.Execute();
        }
        #endregion
    }
}
