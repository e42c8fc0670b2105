/*
 * Posts a World CQ_EmergencyLanding request with no payload on the shared channel. Send creates an
 * instance and executes it straight away.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_EmergencyLanding : ICommand
    {
        #region ICommand »ó¼Ó
        public CQ_EmergencyLanding() { }
        public string Description
        {
            get
            {
                return String.Format("World.CQ_EmergencyLanding");
            }
        }
        public void Execute()
        {
            // No tick or position is attached; the message is only the protocol code.
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CQ_EmergencyLanding);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send()
        {
            CQ_EmergencyLanding c = new CQ_EmergencyLanding();
            c.Execute();
        }
        #endregion
    }
}
