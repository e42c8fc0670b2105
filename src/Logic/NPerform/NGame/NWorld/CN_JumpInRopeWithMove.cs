/*
 * Sends a vertical position y, a facing flag and a caller tick under the World
 * CN_JumpInRopeWithMove code. Execute serializes and posts the fields, and Send triggers this in
 * one call.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_JumpInRopeWithMove : ICommand
    {
        int y;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_JumpInRopeWithMove(int y, bool right, ulong tick)
        {
            this.y = y;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                // The tick is not shown in the description.
                return String.Format("World.CN_JumpInRopeWithMove {0} / {1}", y, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_JumpInRopeWithMove);
            w.Write(tick);
            // The position written after the tick is y rather than x, so the layout is tick, y,
            // right.
            w.Write(y);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int y, bool right, ulong tick)
        {
            CN_JumpInRopeWithMove c = new CN_JumpInRopeWithMove(y, right, tick);
            c.Execute();
        }
        #endregion
    }
}
