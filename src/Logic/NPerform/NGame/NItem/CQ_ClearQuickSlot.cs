/*
 * Sends a single slot byte under the CQ_ClearQuickSlot code; Execute writes and posts it, and Send
 * creates the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class CQ_ClearQuickSlot : ICommand
	{
		private byte slot;

		public CQ_ClearQuickSlot(byte slot)
		{
			this.slot = slot;
		}

		public string Description { get { return string.Format("Item.CQ_ClearQuickSlot : {0}", slot); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_ClearQuickSlot);
			writer.Write(slot);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte slot)
		{
			CQ_ClearQuickSlot that = new CQ_ClearQuickSlot(slot);
			that.Execute();
		}
	}
}
