/*
 * Sends an item number with two flags under the QA_ChooseRevaluation code; Send creates the
 * command and executes it in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_ChooseRevaluation : ICommand
	{
		private ulong itemNo;
		private bool choose;
		private bool cubeBackup;

		public QA_ChooseRevaluation(ulong itemNo, bool choose, bool cubeBackup)
		{
			this.itemNo = itemNo;
			this.choose = choose;
			this.cubeBackup = cubeBackup;
		}

		public string Description { get { return string.Format("Item.QA_ChooseRevaluation : {0} / {1} / {2}", itemNo, choose, cubeBackup); } }

		public void Execute()
		{
			// Wire order is itemNo, then choose, then cubeBackup; swapping the two bools would
			// change meaning without any type error.
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_ChooseRevaluation);
			writer.Write(itemNo);
			writer.Write(choose);
			writer.Write(cubeBackup);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo, bool choose, bool cubeBackup)
		{
			QA_ChooseRevaluation that = new QA_ChooseRevaluation(itemNo, choose, cubeBackup);
			that.Execute();
		}
	}
}
