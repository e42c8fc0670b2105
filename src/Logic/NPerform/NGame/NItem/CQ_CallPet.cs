/*
 * Sends one slot byte under the CQ_CallPet code; Execute writes and posts it on the channel, and
 * Send builds and runs it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class CQ_CallPet : ICommand
	{
		private byte slot;

		public CQ_CallPet(byte slot)
		{
			this.slot = slot;
		}

		public string Description { get { return string.Format("Item.CQ_CallPet : {0}", slot); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.CQ_CallPet);
			writer.Write(slot);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(byte slot)
		{
			CQ_CallPet that = new CQ_CallPet(slot);
			that.Execute();
		}
	}
}
