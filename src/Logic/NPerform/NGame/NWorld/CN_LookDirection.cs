/*
 * Sends only a tick and a facing flag under the World CN_LookDirection code. Unlike the movement
 * commands, the constructor takes the tick first, which matches the write order.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_LookDirection : ICommand
    {
        ulong tick;
        bool lookDirection;

        #region ICommand »ó¼Ó
        public CN_LookDirection(ulong tick, bool lookDirection)
        {
            this.tick = tick;
            this.lookDirection = lookDirection;
        }
        public string Description
        {
            get
            {
                // Unlike most of these commands, this description includes the tick.
                return String.Format("World.CN_LookDirection {0} / {1}", tick, lookDirection);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_LookDirection);
            w.Write(tick);
            // No position is sent, only the boolean that follows the tick.
            w.Write(lookDirection);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(ulong tick, bool lookDirection)
        {
            CN_LookDirection c = new CN_LookDirection(tick, lookDirection);
            c.Execute();
        }
        #endregion
    }
}
