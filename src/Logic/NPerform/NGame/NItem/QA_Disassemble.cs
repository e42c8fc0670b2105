/*
 * Posts a disassembly request for a batch of items. Execute writes the list's count as an int,
 * followed by each ulong handle in list order.
 */
namespace Logic.NPerform.NGame.NItem
{
	using System.Collections.Generic;
	using Swift.Infra.Network;

	public class QA_Disassemble : ICommand
	{
		private ulong itemHandle;

		private List<ulong> listItemHandle = new List<ulong>();

		public QA_Disassemble(List<ulong> list)
		{
			// The caller's list replaces the empty list from the field initializer and is kept by
			// reference, so a null argument leaves the field null.
			this.listItemHandle = list;
		}

		public string Description
		{
			get
			{
				string @string = string.Format("Item.QA_Disassemble : 1/{0}", this.itemHandle);
				return @string;
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_Disassemble);
			// The count prefix tells the receiver how many handles follow. An empty list sends a
			// count of 0 and no handles.
			writer.Write<int>(this.listItemHandle.Count);
			for(int num = 0; num < this.listItemHandle.Count; num++)
			{
				writer.Write<ulong>(this.listItemHandle[num]);
			}
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(List<ulong> list)
		{
			QA_Disassemble command = new QA_Disassemble(list);
			command.Execute();
		}
	}
}
