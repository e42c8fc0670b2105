/*
 * Sends only a vertical position y and a caller tick under the World CN_VerticalStand code. Unlike
 * CN_VerticalMove, it carries no facing flag.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_VerticalStand : ICommand
    {
        int y;
        ulong tick;

        #region ICommand »ó¼Ó
        public CN_VerticalStand(int y, ulong tick)
        {
            this.y = y;
            this.tick = tick;
        }
        public string Description
        {
            get
            {
                // Only y appears in the description.
                return String.Format("World.CN_VerticalStand {0}", y);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_VerticalStand);
            // The layout is tick then y, the reverse of the constructor's argument order.
            w.Write(tick);
            w.Write(y);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send( int y, ulong tick)
        {
            CN_VerticalStand c = new CN_VerticalStand(y, tick);
            c.Execute();
        }
        #endregion
    }
}
