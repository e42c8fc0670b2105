/*
 * Requests an expedition revive. It sends one buffFreezer flag as the whole packet body, posted on
 * the shared channel.
 */
using Swift.Infra.Network.Packet;
using ICommand = Logic.NPerform.ICommand;

namespace Logic.NPerform.NGame.NExpedition
{
	// 05. 부활
	public class QA_Revive : ICommand
	{
		/// <summary>
		/// The flag is the only payload, so the packet body is a single bool.
		/// </summary>
		private bool buffFreezer     = false;

		public QA_Revive(bool buffFreezer)
		{
			this.buffFreezer = buffFreezer;
		}

		public string Description { get { return string.Format("Expedition.QA_Revive : {0}", buffFreezer); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Expedition.QA_Revive);
			writer.Write(buffFreezer);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(bool buffFreezer)
		{
			QA_Revive that = new QA_Revive(buffFreezer);
			that.Execute();
		}
	}
}
