/*
 * Sends an item handle and a new nickname under the QA_NicknameChange code; Execute posts them on
 * the channel, and Send runs it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_NicknameChange : ICommand
	{
		private ulong itemHandle;
		private string nickName;

		public QA_NicknameChange(ulong itemHandle, string nickName)
		{
			this.itemHandle = itemHandle;
			this.nickName = nickName;
		}

		public string Description { get { return string.Format("Item.QA_NicknameChange : {0} / {1}", itemHandle, nickName); } }

		public void Execute()
		{
			// The ulong handle is written before the string, and the name string is passed through
			// unchanged.
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_NicknameChange);
			writer.Write(itemHandle);
			writer.Write(nickName);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle, string nickName)
		{
			QA_NicknameChange that = new QA_NicknameChange(itemHandle, nickName);
			that.Execute();
		}
	}
}
