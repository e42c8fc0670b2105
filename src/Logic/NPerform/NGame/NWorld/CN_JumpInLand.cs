/*
 * Sends x, a facing flag and a caller-provided tick under the World CN_JumpInLand code. Send is a
 * shortcut that constructs the command and executes it.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_JumpInLand : ICommand
    {
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_JumpInLand(int x, bool right, ulong tick)
        {
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_JumpInLand {0} / {1}", x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_JumpInLand);
            // The tick is written ahead of the position, so the layout is tick, x, right. The
            // caller chooses the tick; it is not read from ServerTick here.
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool right, ulong tick)
        {
            CN_JumpInLand c = new CN_JumpInLand(x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
