/*
 * Posts x, a facing flag and a caller tick under the World CN_JumpInLandWithMove code. The payload
 * has the same shape as CN_JumpInLand's; only the protocol code differs.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_JumpInLandWithMove : ICommand
    {
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_JumpInLandWithMove(int x, bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_JumpInLandWithMove {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_JumpInLandWithMove);
            // Fields go out as tick, x, right. The constructor does no validation, so any int x is
            // sent unchanged.
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool right, ulong tick)
        {
            CN_JumpInLandWithMove c = new CN_JumpInLandWithMove(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
