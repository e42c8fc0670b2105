/*
 * Sends x, a facing flag and a caller tick under the World CN_Move code. Execute first checks that
 * the shared channel exists and does nothing, without any error, when it is null.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_Move : ICommand
    {
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_Move(int x, bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_Move {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            // With no channel, the writer is never built and nothing is posted or reported. Send
            // returns normally in either case.
            if (Logic.Static.Entity.Channel == null)
                return;
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_Move);
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool right, ulong tick)
        {
            CN_Move c = new CN_Move(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
