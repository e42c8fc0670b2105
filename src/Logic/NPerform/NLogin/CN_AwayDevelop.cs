/*
 * In the login state, asks the login server to move the session away to the channel with the given
 * infra index. Execute records which server group owns that channel, posts the request and
 * switches the entity state to QA_Away.Away. Outside Login it does nothing.
 */
using System;
using Swift.Infra.Network.Packet;
using Logic.NProtocol.NState;

namespace Logic.NPerform.NLogin
{
    public class CN_AwayDevelop : ICommand
    {
        ushort infraIndex;

        public CN_AwayDevelop(UInt16 infraIndex)
        {
            this.infraIndex = infraIndex;
        }

        #region ICommand Members

        public string Description
        {
            get { return string.Format("Develop.CN_AwayDevelop {0}", infraIndex); }
        }

        public void Execute()
        {
            // Any state other than the shared Login state exits here, before anything is recorded,
            // written or posted.
            if (Static.Entity.State != Logic.NProtocol.NState.Static.Login)
                return;

			// The channel's group is kept as QA_Away keeps it: a reconnect asks the away to it again
			// (Login.OnTick).
			foreach (Logic.NFeature.GameServer.Group group in Static.Entity.GameServer.GroupTree.Values)
			{
				// Every group is scanned. If several contain the index the last one wins, and if
				// none does, ServerGroupIndex keeps its previous value.
				if (group.ChannelTree.ContainsKey(infraIndex))
					Static.Entity.Session.ServerGroupIndex = group.Index;
			}

			Writer writer = new Writer(Logic.NProtocol.NCode.Login.CN_AwayDevelop);

			writer.Write(infraIndex);

			Static.Entity.Channel.Post(writer);
			Static.Entity.State = new QA_Away.Away();
        }

        #endregion

        static public void Send(UInt16 infraIndex)
        {
            CN_AwayDevelop packet = new CN_AwayDevelop(infraIndex);
            packet.Execute();
        }
    }
}
