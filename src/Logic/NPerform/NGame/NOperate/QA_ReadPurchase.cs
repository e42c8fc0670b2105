/*
 * Posts a packet under a raw numeric opcode whose only payload is a version string; Send builds
 * the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NOperate
{
	public class QA_ReadPurchase : ICommand
	{
		/// <summary>
		/// The same value is the whole payload and also appears in Description.
		/// </summary>
		private string version;

		public string Description
		{
			get
			{
				return string.Format("NOperate.QA_ReadPurchase : {0}", version);
			}
		}

		public QA_ReadPurchase(string version)
		{
			this.version = version;
		}

		public void Execute()
		{
			Writer writer = new Writer(268635907u);
			writer.Write(version);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(string version)
		{
			QA_ReadPurchase command = new QA_ReadPurchase(version);
			command.Execute();
		}
	}
}
