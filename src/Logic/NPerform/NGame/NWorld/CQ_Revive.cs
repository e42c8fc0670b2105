/*
 * Sends a revive request with a terrain index, x, a facing flag and a buffFreezer flag under the
 * World CQ_Revive code. Its layout is identical to CQ_Respawn's; only the protocol code differs.
 */
using System;
using Swift.Infra.Network.Packet;


namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_Revive : ICommand
    {
        ushort terrainIndex;
        int x;
        bool right;
        bool buffFreezer;

        #region ICommand »ó¼Ó
        public CQ_Revive(ushort terrainIndex, int x,  bool right, bool buffFreezer)
        {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.buffFreezer = buffFreezer;
        }
        public string Description
        {
            get
            {
                // The tick is absent from the description.
                return String.Format("World.CQ_Revive {0} / {1} / {2} / {3}", terrainIndex, x, right,buffFreezer);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CQ_Revive);
            // The tick comes from ServerTick at send time and is written first, followed by
            // terrainIndex, x, right and buffFreezer.
            ulong tick = Logic.Static.Entity.ServerTick;
            w.Write(tick);
            w.Write(terrainIndex);
            w.Write(x);
            w.Write(right);
            w.Write(buffFreezer);
            Logic.Static.Entity.Channel.Post(w);
        }


        #endregion
        #region static
        public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer)
        {
            CQ_Revive c = new CQ_Revive(terrainIndex, x, right,buffFreezer);
            c.Execute();
        }
        #endregion
    }
}
