/*
 * Sends x, a facing flag and a caller tick under the World CN_SecondJumpInRise code. The payload
 * is the same as CN_SecondJumpInFall's; only the protocol code differs.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_SecondJumpInRise : ICommand
    {
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_SecondJumpInRise(int x, bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_SecondJumpInRise {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_SecondJumpInRise);
            // Written as tick, x, right. Each call builds a new Writer, so nothing is shared
            // between sends.
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        /// <summary>
        /// Runs Execute synchronously on a new instance, and the instance is not kept afterwards.
        /// </summary>
        public static void Send(int x, bool right, ulong tick)
        {
            CN_SecondJumpInRise c = new CN_SecondJumpInRise(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
