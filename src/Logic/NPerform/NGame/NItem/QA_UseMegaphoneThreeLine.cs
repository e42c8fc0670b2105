/*
 * Concatenates the given lines, each followed by a newline, and posts them after an item handle
 * under Item.QA_UseMegaphoneThreeLine; the class is internal, so only its own assembly can use it.
 * An empty list raises the GameItem OnMegaphoneMessageZero event and sends nothing.
 */
using System.Collections.Generic;

namespace Logic.NPerform.NGame.NItem
{
	internal class QA_UseMegaphoneThreeLine : ICommand
	{
		private ulong itemHandle;

		private List<string> messageList;

		public QA_UseMegaphoneThreeLine(List<string> messageList, ulong itemHandle)
		{
			this.messageList = messageList;
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				// Only the first line appears here, and the list must be non-empty for this to
				// return.
				return string.Format("Item.QA_UseMegaphoneThreeLine {0}", this.messageList[0]);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseMegaphoneThreeLine);
			if (0 >= this.messageList.Count)
			{
				Logic.NEvent.Static.GameItem.OnMegaphoneMessageZero();
				return;
			}
			string text = string.Empty;
			// The line count is not capped here: ["x", "y", "z", "w"] would send "x\ny\nz\nw\n".
			foreach (string line in this.messageList)
			{
				text = text + line + "\n";
			}
			writer.Write(this.itemHandle);
			writer.Write(text);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(List<string> messageList, ulong itemHandle)
		{
			QA_UseMegaphoneThreeLine self = new QA_UseMegaphoneThreeLine(messageList, itemHandle);
			self.Execute();
		}
	}
}
