/*
 * Sends a vertical position y, a flag named right and a caller tick under the World
 * CN_VerticalMove code. Send builds and executes the command in one call.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_VerticalMove : ICommand
    {
        int y;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_VerticalMove(int y, bool right, ulong tick)
        {
            this.y = y;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                // The tick is not logged.
                return String.Format("World.CN_VerticalMove {0} / {1}", y, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_VerticalMove);
            // The layout is tick, y, right, the same shape as CN_JumpInRopeWithMove but under a
            // different protocol code.
            w.Write(tick);
            w.Write(y);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send( int y, bool right, ulong tick)
        {
            CN_VerticalMove c = new CN_VerticalMove(y, right, tick);
            c.Execute();
        }
        #endregion
    }
}
