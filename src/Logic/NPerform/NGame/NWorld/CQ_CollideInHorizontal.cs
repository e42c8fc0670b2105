/*
 * Reports a horizontal collision between an attacker handle and a defender handle, at an x
 * position and facing, under the World CQ_CollideInHorizontal code. Unlike the CN_ movement
 * commands, the caller supplies no tick: Execute reads Logic.Static.Entity.ServerTick at the
 * moment of sending and writes it first.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_CollideInHorizontal : ICommand
    {
        int x;
        bool right;
        uint attackerHandle, defenderHandle;

        #region ICommand »ó¼Ó
        public CQ_CollideInHorizontal(int x, bool right, uint attackerHandle, uint defenderHandle)
        {
            this.x = x;
            this.right = right;
            this.attackerHandle = attackerHandle;
            this.defenderHandle = defenderHandle;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CQ_CollideInHorizontal {0} / {1} / {2} -> {3}", x, right, attackerHandle, defenderHandle);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CQ_CollideInHorizontal);
            // The tick is sampled when Execute runs. A command constructed now but executed later
            // is stamped with the later tick.
            ulong tick = Logic.Static.Entity.ServerTick;
            w.Write(tick);
            w.Write(x);
            w.Write(right);
            w.Write(attackerHandle);
            w.Write(defenderHandle);
            Logic.Static.Entity.Channel.Post(w);
        }


        #endregion
        #region static
        public static void Send(int x, bool right, uint attackerHandle, uint defenderHandle)
        {
            CQ_CollideInHorizontal c = new CQ_CollideInHorizontal(x, right, attackerHandle, defenderHandle);
            c.Execute();
        }
        #endregion
    }
}
