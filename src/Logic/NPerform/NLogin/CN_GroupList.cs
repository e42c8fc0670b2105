/*
 * Requests the server group list from the login server. The packet holds only its code with no
 * fields, and Send builds and posts it in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NLogin
{
	public class CN_GroupList : ICommand
	{
		public CN_GroupList()
		{
		}

		public string Description
		{
			get { return string.Format("Login.CN_GroupList"); }
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Login.CN_GroupList);

			Static.Entity.Channel.Post(writer);
		}

        static public void Send()
        {
            CN_GroupList command = new CN_GroupList();
            command.Execute();
        }
	}
}
