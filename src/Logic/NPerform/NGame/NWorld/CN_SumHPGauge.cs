/*
 * Posts a World CN_SumHPGauge message with no payload, through Send or Execute, as long as the
 * shared channel is not null.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CN_SumHPGauge : ICommand
    {
        #region ICommand »ó¼Ó
        public CN_SumHPGauge() { }
        public string Description
        {
            get
            {
                return String.Format("World.CN_SumHPGauge ");
            }
        }
        public void Execute()
        {
            // When Channel is null, nothing is written or posted and no error is raised.
            if (Logic.Static.Entity.Channel == null)
                return;
            // Only the protocol code is sent.
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CN_SumHPGauge);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send()
        {
            CN_SumHPGauge c = new CN_SumHPGauge();
            c.Execute();
        }
        #endregion
    }
}
