/*
 * Accepts an expedition invitation by infra index and expedition number. Execute posts both values
 * and then installs an away callback on the game server. If the channel is later left, that
 * callback calls Send with the same two values, which reissues the accept.
 */
using Swift.Infra.Network.Packet;
using static Logic.NFeature.GameServer;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 04. 수락
	public class QA_Accept : ICommand
	{
		private ushort localInfraIndex = 0;
		private long   expeditionNo    = 0;

		public QA_Accept(ushort localInfraIndex, long expeditionNo)
		{
			this.localInfraIndex = localInfraIndex;
			this.expeditionNo    = expeditionNo;
		}

		public string Description { get { return string.Format("Expedition.QA_Accept : {0} / {1}", localInfraIndex, expeditionNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_Accept);
			writer.Write(localInfraIndex);
			writer.Write(expeditionNo);
			Static.Entity.Channel.Post(writer);

			// This is set after the post. It replaces any callback installed earlier, so only the
			// latest accept is replayed when the channel is left.
			Static.Entity.GameServer.AwayCallback = new AwayCallback(localInfraIndex, expeditionNo);
		}

		public static void Send(ushort localInfraIndex, long expeditionNo)
		{
			QA_Accept that = new QA_Accept(localInfraIndex, expeditionNo);
			that.Execute();
		}

		private class AwayCallback : IAwayCallback
		{
			private ushort localInfraIndex = 0;
			private long   expeditionNo    = 0;

			public AwayCallback(ushort localInfraIndex, long expeditionNo)
			{
				this.localInfraIndex = localInfraIndex;
				this.expeditionNo    = expeditionNo;
			}

			public void OnChannelAway()
			{
				// The resend runs Execute again, which posts the request and installs a new
				// callback holding the same values.
				QA_Accept.Send(localInfraIndex, expeditionNo);
			}
		}
	}
}
