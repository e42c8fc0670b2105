/*
 * Sends one item number under the QA_UseAddCharSlot code; the number is a signed long here, so
 * Writer's long overload is the one used.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseAddCharSlot : ICommand
	{
		private long itemNo;

		public QA_UseAddCharSlot(long itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseAddCharSlot : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseAddCharSlot);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(long itemNo)
		{
			QA_UseAddCharSlot that = new QA_UseAddCharSlot(itemNo);
			that.Execute();
		}
	}
}
