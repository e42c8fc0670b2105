/*
 * Sends the same payload as CQ_Revive (terrain index, x, facing, buffFreezer and ServerTick) but
 * under a literal numeric message code instead of a named protocol constant.
 */
using System;
using Swift.Infra.Network.Packet;


namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_ReviveCash : ICommand
    {
        ushort terrainIndex;
        int x;
        bool right;
        bool buffFreezer;

        #region ICommand »ó¼Ó
        public CQ_ReviveCash(ushort terrainIndex, int x,  bool right, bool buffFreezer)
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
                return String.Format("World.CQ_ReviveCash {0} / {1} / {2} / {3}", terrainIndex, x, right,buffFreezer);
            }
        }
        public void Execute()
        {
            // The code is passed as a uint literal. Every field after it follows the CQ_Revive
            // layout: tick, terrainIndex, x, right, buffFreezer.
            Writer w = new Writer(268633102u);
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
        /// <summary>
        /// Builds a new instance for each call and executes it synchronously.
        /// </summary>
        public static void Send(ushort terrainIndex, int x, bool right, bool buffFreezer)
        {
            CQ_ReviveCash c = new CQ_ReviveCash(terrainIndex, x, right,buffFreezer);
            c.Execute();
        }
        #endregion
    }
}
