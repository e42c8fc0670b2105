/*
 * Sends a terrain index, x, a facing flag, a skill index and a caller tick under the World
 * CN_Teleport code. Execute writes them tick first and posts them on the shared channel, and Send
 * wraps construction and execution.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_Teleport : ICommand
    {
        ushort terrainIndex;
        int x;
        bool right;
        ushort skillIndex;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_Teleport(ushort terrainIndex, int x,  bool right, ushort skillIndex, ulong tick)
        {
            this.terrainIndex = terrainIndex;
            this.x = x;
            this.right = right;
            this.skillIndex = skillIndex;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CN_Teleport {0} / {1} / {2} / {3}", terrainIndex, x, right, skillIndex);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_Teleport);
            // The layout is tick, terrainIndex, x, right, skillIndex. The skill index comes last
            // on the wire even though it comes before the tick in the constructor.
            w.Write(tick);
            w.Write(terrainIndex);
            w.Write(x);
            w.Write(right);
            w.Write(skillIndex);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(ushort terrainIndex, int x, bool right, ushort skillIndex, ulong tick)
        {
            CN_Teleport c = new CN_Teleport(terrainIndex, x, right, skillIndex,tick);
            c.Execute();
        }
        #endregion
    }
}
