/*
 * Sends the used item number and the target item number under the QA_UseStepUpgrade code,
 * following the same layout as QA_UseDirectUpgrade.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseStepUpgrade : ICommand
	{
		private ulong useItemNo;
		private ulong targetItemNo;

		public QA_UseStepUpgrade(ulong useItemNo, ulong targetItemNo)
		{
			this.useItemNo = useItemNo;
			this.targetItemNo = targetItemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseStepUpgrade : {0} / {1}", useItemNo, targetItemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseStepUpgrade);
			// The used item goes out first and the target second; both are ulong, so only this
			// order tells them apart.
			writer.Write(useItemNo);
			writer.Write(targetItemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong useItemNo, ulong targetItemNo)
		{
			QA_UseStepUpgrade that = new QA_UseStepUpgrade(useItemNo, targetItemNo);
			that.Execute();
		}
	}
}
