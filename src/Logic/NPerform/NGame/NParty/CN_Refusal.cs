/*
 * Posts a Party CN_Refusal notification carrying the requester's character number; Send constructs
 * the command and executes it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	public class CN_Refusal : ICommand
	{
		private ulong requesterCharNo;

		public string Description
		{
			get
			{
				return string.Format("Party.CN_Refusal : {0}", requesterCharNo);
			}
		}

		public CN_Refusal(ulong requesterCharNo)
		{
			this.requesterCharNo = requesterCharNo;
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.CN_Refusal);
			// The requester number is the only payload, written as a 64-bit unsigned value.
			writer.Write(requesterCharNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong requesterCharNo)
		{
			CN_Refusal command = new CN_Refusal(requesterCharNo);
			command.Execute();
		}
	}
}
