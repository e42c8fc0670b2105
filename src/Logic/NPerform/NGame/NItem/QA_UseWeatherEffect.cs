/*
 * Sends an item handle followed by a message string under Item.QA_UseWeatherEffect. The
 * one-argument constructor and Send overload put string.Empty in place of the message, so the text
 * field is still written, and unlike the megaphone commands there is no empty-message check.
 */
namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseWeatherEffect : ICommand
	{
		private ulong itemHandle;

		private string message;

		public QA_UseWeatherEffect(ulong itemHandle, string message)
		{
			this.itemHandle = itemHandle;
			this.message = message;
		}

		public QA_UseWeatherEffect(ulong itemHandle)
		{
			this.itemHandle = itemHandle;
			this.message = string.Empty;
		}

		public string Description
		{
			get
			{
				// Only the handle is shown; the message is left out of this text.
				return string.Format("Item.QA_UseWeatherEffect : {0} ", this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseWeatherEffect);
			writer.Write(this.itemHandle);
			writer.Write(this.message);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle, string message)
		{
			QA_UseWeatherEffect self = new QA_UseWeatherEffect(itemHandle, message);
			self.Execute();
		}

		public static void Send(ulong itemHandle)
		{
			QA_UseWeatherEffect self = new QA_UseWeatherEffect(itemHandle);
			self.Execute();
		}
	}
}
