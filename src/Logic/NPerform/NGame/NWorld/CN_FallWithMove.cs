/*
 * Sends a base x, an end point offset, a facing flag and a caller tick under the World
 * CN_FallWithMove code. Send creates the command and executes it, and Execute writes the fields
 * and posts them on the shared channel.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_FallWithMove : ICommand
    {
        int baseX, endPointNextOffset;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_FallWithMove(int baseX, int endPointNextOffset, bool right, ulong tick)
        {
            this.baseX = baseX;
            this.endPointNextOffset = endPointNextOffset;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_FallWithMove {0} / {1} / {2}", baseX,endPointNextOffset,right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_FallWithMove);
            // The wire order is tick, baseX, endPointNextOffset, right. Both ints are written as
            // given, with no sign or range check.
            w.Write(tick);
            w.Write(baseX);
            w.Write(endPointNextOffset);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int baseX,int endPointNextOffset,bool right, ulong tick)
        {
            CN_FallWithMove c = new CN_FallWithMove(baseX,endPointNextOffset,right,tick);
            c.Execute();
        }
        #endregion
    }
}
