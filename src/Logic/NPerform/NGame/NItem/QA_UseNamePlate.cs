/*
 * Sends the Item.QA_UseNamePlate request, whose whole payload is one 64-bit item handle, over the
 * shared entity channel. QA_UseNamePlateTest reuses this command with an item number taken from
 * the bag.
 */
namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseNamePlate : ICommand
	{
		private ulong itemHandle;

		public QA_UseNamePlate(ulong itemHandle)
		{
			this.itemHandle = itemHandle;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.QA_UseNamePlate : {0} ", this.itemHandle);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_UseNamePlate);
			writer.Write(this.itemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle)
		{
			QA_UseNamePlate self = new QA_UseNamePlate(itemHandle);
			self.Execute();
		}
	}
}
