/*
 * Posts x, a facing flag and a caller-supplied tick under the World CN_Fall code. Send builds and
 * executes the command in one step.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_Fall : ICommand
    {
        int x;
        bool right;
        ulong tick;
        
        #region ICommand 상속
        public CN_Fall(int x, bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                // The tick is left out of the description text.
                return String.Format("World.CN_Fall {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_Fall);
            // The layout is tick, then x, then the facing bool; keep this order if the fields
            // change.
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool right, ulong tick)
        {
            CN_Fall c = new CN_Fall(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
