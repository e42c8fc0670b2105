/*
 * Sends one buff handle under the CQ_BuffCancel code: Execute packs it into a Writer and posts it
 * on Logic.Static.Entity.Channel, and Send builds and executes a command in one call.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class CQ_BuffCancel : ICommand
	{
		private uint buffHandle;

		public CQ_BuffCancel(uint buffHandle)
		{
			this.buffHandle = buffHandle;
		}

		public string Description { get { return string.Format("Item.CQ_BuffCancel : {0}", buffHandle); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_BuffCancel);
			writer.Write(buffHandle);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(uint buffHandle)
		{
			CQ_BuffCancel that = new CQ_BuffCancel(buffHandle);
			that.Execute();
		}
	}
}
