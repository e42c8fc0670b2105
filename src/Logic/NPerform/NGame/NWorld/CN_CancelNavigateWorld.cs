/*
 * Posts a World CN_CancelNavigateWorld message with no payload through the shared channel. This
 * happens either through Execute on an instance or through the static Send helper, which creates
 * an instance and executes it immediately.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_CancelNavigateWorld : ICommand
    {
        #region ICommand »ó¼Ó
        public CN_CancelNavigateWorld() { }
        public string Description
        {
            get
            {
                return String.Format("World.CN_CancelNavigateWorld");
            }
        }
        public void Execute()
        {
            // Only the protocol code is written; nothing else is added before posting.
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_CancelNavigateWorld);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send()
        {
            CN_CancelNavigateWorld c = new CN_CancelNavigateWorld();
            c.Execute();
        }
        #endregion
    }
}
