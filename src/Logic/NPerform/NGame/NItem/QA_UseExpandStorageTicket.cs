using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	/// <summary>
	/// Expands storage to the given step with a ticket item; the reply names the new step.
	/// </summary>
	public class QA_UseExpandStorageTicket : ICommand
	{
		private ushort storageIndex;
		private long itemNo;

		public QA_UseExpandStorageTicket(ushort storageIndex, long itemNo)
		{
			this.storageIndex = storageIndex;
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseExpandStorageTicket : {0} , {1}", storageIndex, itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseExpandStorageTicket);
			writer.Write(storageIndex);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort storageIndex, long itemNo)
		{
			QA_UseExpandStorageTicket that = new QA_UseExpandStorageTicket(storageIndex, itemNo);
			that.Execute();
		}
	}
}
