/*
 * Sends x, a facing flag and a caller tick under the World CN_SecondJumpInFall code. It carries
 * much less than CN_SecondJump, which sends a height and extra flags under its own code.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_SecondJumpInFall : ICommand
    {
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_SecondJumpInFall(int x,  bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                // The tick is left out of the logged text.
                return String.Format("World.CN_SecondJumpInFall {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_SecondJumpInFall);
            // The layout is tick, x, right, while the Send and constructor parameters put the tick
            // last.
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool right, ulong tick)
        {
            CN_SecondJumpInFall c = new CN_SecondJumpInFall(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
