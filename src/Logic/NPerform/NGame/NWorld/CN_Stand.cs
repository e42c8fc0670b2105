/*
 * Sends x, a facing flag and a caller tick under the World CN_Stand code. The send is skipped
 * entirely when the shared channel is null.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_Stand : ICommand
    {
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_Stand(int x, bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_Stand {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            // This check lets callers invoke Send while Channel is null without an exception being
            // thrown; the update is simply dropped.
            if (Logic.Static.Entity.Channel == null)
                return;
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_Stand);
            // The layout is tick, x, right.
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool right, ulong tick)
        {
            CN_Stand c = new CN_Stand(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
