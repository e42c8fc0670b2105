/*
 * Requests one server group's channel list from the login server. Execute writes the UInt16 group
 * index after the packet code and posts it on the entity's channel, and Send does both steps at
 * once.
 */
using System;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NLogin
{
	public class CN_ChannelList : ICommand
	{
        UInt16 groupIndex;

        public CN_ChannelList(UInt16 groupIndex)
        {
            this.groupIndex = groupIndex;
        }

		public string Description
		{
            get { return string.Format("Login.CN_ChannelList : {0}", groupIndex); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Login.CN_ChannelList);

            writer.Write(groupIndex);

			Static.Entity.Channel.Post(writer);
		}

        static public void Send(UInt16 groupIndex)
        {
            CN_ChannelList command = new CN_ChannelList(groupIndex);
            command.Execute();
        }
	}
}
