/*
 * Sends a terrain index, x, a facing flag and a caller tick under the World CN_Land code. The
 * payload matches CN_DeadAfterLand field for field and differs only in its protocol code.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_Land : ICommand
    {
        ushort terrainIndex;
        int x;
        bool right;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_Land(ushort terrainIndex, int x,  bool right, ulong tick)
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
                return String.Format("World.CN_Land {0} / {1} / {2}", terrainIndex, x, right);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_Land);
            // The layout is tick, terrainIndex, x, right, each written with the Write overload for
            // its declared type.
            w.Write(tick);
            w.Write(terrainIndex);
            w.Write(x);
            w.Write(right);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(ushort terrainIndex, int x, bool right, ulong tick)
        {
            CN_Land c = new CN_Land(terrainIndex, x, right, tick);
            c.Execute();
        }
        #endregion
    }
}
