/*
 * Sends an x position, a facing flag and a caller-supplied tick under the World CN_DownJump code.
 * Send builds the command and runs Execute, which writes the fields and posts them on the shared
 * channel.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_DownJump : ICommand
    {
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_DownJump(int x, bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_DownJump {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_DownJump);
            // The wire order is tick, x, right; the bytes follow write order, not constructor
            // order.
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool right, ulong tick)
        {
            CN_DownJump c = new CN_DownJump(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
