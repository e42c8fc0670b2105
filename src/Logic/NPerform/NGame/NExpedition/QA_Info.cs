/*
 * Requests expedition room information. It sends one version string, written as given, on a packet
 * posted to the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 02. 방 정보
	public class QA_Info : ICommand
	{
		/// <summary>
		/// The "none" default is always replaced by the constructor argument.
		/// </summary>
		private string version = "none";

		public QA_Info(string version)
		{
			this.version = version;
		}

		public string Description { get { return string.Format("Expedition.QA_Info : {0}", version); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_Info);
			writer.Write(version);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(string version)
		{
			QA_Info that = new QA_Info(version);
			that.Execute();
		}
	}
}
