/*
 * Sends a terrain index, an x position, a facing flag and a caller-supplied tick under the World
 * CN_DeadAfterLand code. The constructor stores the values, Execute serializes and posts them, and
 * Send does both in one call.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_DeadAfterLand : ICommand
    {
        ushort terrainIndex;
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_DeadAfterLand(ushort terrainIndex, int x, bool right, ulong tick)
        {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_DeadAfterLand {0} / {1} / {2}", terrainIndex, x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_DeadAfterLand);
            // The tick is written first even though it is the last constructor argument. The
            // payload is positional, so this write order is the message layout.
            w.Write(tick);
            w.Write(terrainIndex);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(ushort terrainIndex,int x,bool right, ulong tick)
        {
            CN_DeadAfterLand c = new CN_DeadAfterLand(terrainIndex,x,right,tick);
            c.Execute();
        }
        #endregion
    }
}
