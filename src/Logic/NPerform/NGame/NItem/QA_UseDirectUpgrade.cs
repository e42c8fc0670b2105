/*
 * Sends two item numbers under the QA_UseDirectUpgrade code: the item being used and the item it
 * acts on.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseDirectUpgrade : ICommand
	{
		private ulong useItemNo;
		private ulong targetItemNo;

		public QA_UseDirectUpgrade(ulong useItemNo, ulong targetItemNo)
		{
			this.useItemNo = useItemNo;
			this.targetItemNo = targetItemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseDirectUpgrade : {0} / {1}", useItemNo, targetItemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseDirectUpgrade);
			// Both values are ulong, so only this order, used item first and target second, tells
			// them apart on the wire.
			writer.Write(useItemNo);
			writer.Write(targetItemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong useItemNo, ulong targetItemNo)
		{
			QA_UseDirectUpgrade that = new QA_UseDirectUpgrade(useItemNo, targetItemNo);
			that.Execute();
		}
	}
}
