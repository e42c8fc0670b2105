/*
 * Sends x, a direction flag, a directional speed, an index and a caller tick under the World
 * CN_TrampolineJump code. Send creates the command and executes it, and Execute serializes the
 * tick first and posts on the shared channel.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_TrampolineJump : ICommand
    {
        int x;
        bool direction;
        int directionSpeed;
        ushort index;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_TrampolineJump(int x, bool direction, int directionSpeed, ushort index, ulong tick)
        {
            this.x = x;
            this.direction = direction;
            this.directionSpeed = directionSpeed;
            this.index = index;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                // The description omits the tick.
                return String.Format("World.CN_TrampolineJump {0} / {1} / {2} / {3}", x, direction, directionSpeed, index);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_TrampolineJump);
            // The order is tick, x, direction, directionSpeed, index. The bool sits between the
            // two ints, so the ints are not next to each other on the wire.
            w.Write(tick);
            w.Write(x);
            w.Write(direction);
            w.Write(directionSpeed);
            w.Write(index);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(int x, bool direction, int directionSpeed, ushort index,ulong tick)
        {
            CN_TrampolineJump c = new CN_TrampolineJump(x, direction, directionSpeed, index,tick);
            c.Execute();
        }
        #endregion
    }
}
