/*
 * Sends a single agent handle under the World CQ_PickStuff code. Send constructs the command and
 * posts it at once, with no tick in the payload.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NWorld
{
    public class CQ_PickStuff : ICommand
    {
        uint agentHandle;

        #region ICommand »ó¼Ó
        public CQ_PickStuff(uint agentHandle)
        {
            this.agentHandle = agentHandle;
        }
        public string Description
        {
            get
            {
                return String.Format("World.CQ_PickStuff {0}", agentHandle);
            }
        }
        public void Execute()
        {
            Writer w = new Writer(Logic.NProtocol.NCode.Game.World.CQ_PickStuff);
            // The payload is only the uint handle, written as given, without checking that an
            // agent with that handle exists.
            w.Write(agentHandle);
            Logic.Static.Entity.Channel.Post(w);
        }
        #endregion
        #region static
        public static void Send(uint agentHandle)
        {
            CQ_PickStuff c = new CQ_PickStuff(agentHandle);
            c.Execute();
        }
        #endregion
    }
}
