/*
 * Joins a list of message lines into one newline-terminated string and sends it after an item
 * handle under Item.QA_UseMegaphone. An empty list is not sent; the GameItem event
 * OnMegaphoneMessageZero is raised instead and Execute returns.
 */
using System.Collections.Generic;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseMegaphone : ICommand
	{
		private ulong itemHandle;

		private List<string> messageList;

		public QA_UseMegaphone(List<string> messageList, ulong itemHandle)
		{
			this.messageList = messageList;
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				// Shows only the first line, and needs a non-empty list, since indexing element 0
				// of an empty List throws.
				return string.Format("Item.QA_UseMegaphone {0}", this.messageList[0]);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseMegaphone);
			if (0 >= this.messageList.Count)
			{
				Logic.NEvent.Static.GameItem.OnMegaphoneMessageZero();
				return;
			}
			string text = string.Empty;
			// Each line gets its own trailing newline, so ["a", "b"] becomes "a\nb\n".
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
			QA_UseMegaphone self = new QA_UseMegaphone(messageList, itemHandle);
			self.Execute();
		}
	}
}
