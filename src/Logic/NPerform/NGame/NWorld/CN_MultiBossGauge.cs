/*
 * Posts a World CN_MultiBossGauge message with no payload when the shared channel is present. Send
 * constructs the command and executes it in one call.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_MultiBossGauge : ICommand
    {
        #region ICommand »ó¼Ó
        public CN_MultiBossGauge() { }
        public string Description
        {
            get
            {
                return String.Format("World.CN_MultiBossGauge ");
            }
        }
        public void Execute()
        {
            // A null channel makes Execute do nothing instead of throwing an exception.
            if (Logic.Static.Entity.Channel == null)
                return;
            // The message consists of the protocol code only.
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_MultiBossGauge);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send()
        {
            CN_MultiBossGauge c = new CN_MultiBossGauge();
            c.Execute();
        }
        #endregion
    }
}
