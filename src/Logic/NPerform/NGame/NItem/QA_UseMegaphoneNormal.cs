/*
 * Posts a packet under Item.QA_UseMegaphoneNormal holding an item handle followed by the message
 * text as given, with no line joining. If the message has zero length, nothing is posted and the
 * GameItem OnMegaphoneMessageZero event is raised.
 */
using Logic.NEvent;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseMegaphoneNormal : ICommand
	{
		private ulong itemHandle;

		private string message;

		public QA_UseMegaphoneNormal(string message, ulong itemHandle)
		{
			this.message = message;
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.QA_UseMegaphoneNormal {0}", this.message);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseMegaphoneNormal);
			// The check runs after the writer is built, so an empty message leaves that writer
			// unposted.
			if (0 >= this.message.Length)
			{
				Logic.NEvent.Static.GameItem.OnMegaphoneMessageZero();
				return;
			}
			writer.Write(this.itemHandle);
			writer.Write(this.message);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(string message, ulong itemHandle)
		{
			QA_UseMegaphoneNormal self = new QA_UseMegaphoneNormal(message, itemHandle);
			self.Execute();
		}
	}
}
