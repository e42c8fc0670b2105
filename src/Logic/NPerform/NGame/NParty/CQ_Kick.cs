/*
 * Posts a Party CQ_Kick packet carrying the target character number. Send creates the command and
 * executes it immediately, and no local party state is touched.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	public class CQ_Kick : ICommand
	{
		/// <summary>
		/// This is written as an unsigned 64-bit value.
		/// </summary>
		private ulong targetCharNo;

		public string Description
		{
			get
			{
				return string.Format("Party.CQ_Kick : {0}", targetCharNo);
			}
		}

		public CQ_Kick(ulong targetCharNo)
		{
			this.targetCharNo = targetCharNo;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.CQ_Kick);
			writer.Write(targetCharNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong targetCharNo)
		{
			CQ_Kick command = new CQ_Kick(targetCharNo);
			command.Execute();
		}
	}
}
