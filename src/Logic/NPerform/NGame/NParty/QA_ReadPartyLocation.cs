/*
 * Posts a Party QA_ReadPartyLocation packet with no payload. Send creates a throwaway instance and
 * executes it, and the class keeps no state.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NParty
{
	internal class QA_ReadPartyLocation
	{
		public string Description
		{
			get
			{
				return string.Format("NParty.QA_ReadPartyLocation");
			}
		}

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Party.QA_ReadPartyLocation);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send()
		{
			QA_ReadPartyLocation command = new QA_ReadPartyLocation();
			command.Execute();
		}
	}
}
