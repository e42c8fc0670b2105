/*
 * Asks for a party leadership change to the target character number through a Party
 * CQ_ChangeLeader packet. Send builds the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	public class CQ_ChangeLeader : ICommand
	{
		private ulong targetCharNo;

		public string Description
		{
			get
			{
				return string.Format("Party.CQ_ChangeLeader : {0}", targetCharNo);
			}
		}

		public CQ_ChangeLeader(ulong targetCharNo)
		{
			this.targetCharNo = targetCharNo;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.CQ_ChangeLeader);
			// The single 64-bit value is the whole payload, and no local party state changes here.
			writer.Write(targetCharNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong targetCharNo)
		{
			CQ_ChangeLeader command = new CQ_ChangeLeader(targetCharNo);
			command.Execute();
		}
	}
}
