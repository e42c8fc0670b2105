/*
 * Reports a vertical collision at position y between an attacker handle and a defender handle
 * under the World CQ_CollideInVertical code. The message is stamped with the ServerTick read
 * during Execute.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_CollideInVertical : ICommand
    {
        int y;
        uint attackerHandle, defenderHandle;

        #region ICommand »ó¼Ó
        public CQ_CollideInVertical(int y, uint attackerHandle, uint defenderHandle)
        {
            this.y = y;
            this.attackerHandle = attackerHandle;
            this.defenderHandle = defenderHandle;
        }
        public string Description
        {
            get
            {
                // The arrow in the text points from attacker to defender.
                return String.Format("World.CQ_CollideInVertical {0} / {1} -> {2}", y, attackerHandle, defenderHandle);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CQ_CollideInVertical);
            // The layout is tick, y, attackerHandle, defenderHandle. Unlike the horizontal version
            // there is no facing flag, and the tick is never taken from the caller.
            ulong tick = Logic.Static.Entity.ServerTick;
            w.Write(tick);
            w.Write(y);
            w.Write(attackerHandle);
            w.Write(defenderHandle);
            Logic.Static.Entity.Channel.Post(w);
        }


        #endregion
        #region static
        public static void Send(int y, uint attackerHandle, uint defenderHandle)
        {
            CQ_CollideInVertical c = new CQ_CollideInVertical(y, attackerHandle, defenderHandle);
            c.Execute();
        }
        #endregion
    }
}
