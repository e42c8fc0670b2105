/*
 * Posts a sell request. Execute writes the index, a fixed ushort of 1, the item handle and the
 * stack count, in that order, and posts the packet.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_SellItem : ICommand
	{
		private ushort index;

		private ulong itemHandle;

		/// <summary>
		/// A signed int count that is written last; nothing here keeps it positive.
		/// </summary>
		private int stackCount;

		public QA_SellItem(ushort index, ulong itemHandle, int stackCount)
		{
			this.index = index;
			this.itemHandle = itemHandle;
			this.stackCount = stackCount;
		}

		public string Description
		{
			get
			{
				string @string = string.Format("{0} : {1}/{2}{3}", "Item.QA_SellItem", this.index, this.itemHandle, this.stackCount);
				return @string;
			}
		}

		public void Execute()
		{
			// This value is always 1; it is written after the index and before the handle on every
			// call.
			ushort num = 1;
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_SellItem);
			writer.Write<ushort>(this.index);
			writer.Write<ushort>(num);
			writer.Write<ulong>(this.itemHandle);
			writer.Write<int>(this.stackCount);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ushort index, ulong itemHandle, int stackCount)
		{
			QA_SellItem command = new QA_SellItem(index, itemHandle, stackCount);
			command.Execute();
		}
	}
}
