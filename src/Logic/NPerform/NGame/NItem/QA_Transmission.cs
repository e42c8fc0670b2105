/*
 * Posts a transmission request that names two items: the destroyed item first and the transmission
 * item second. Send creates the command and executes it at once.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_Transmission : ICommand
	{
		private ulong destroyedItemNo;

		private ulong transmissionItemNo;

		public QA_Transmission(ulong destroyedItemNo, ulong transmissionItemNo)
		{
			this.destroyedItemNo = destroyedItemNo;
			this.transmissionItemNo = transmissionItemNo;
		}

		public string Description
		{
			get
			{
				// The 1 and 2 label the two numbers. For example, 7 and 9 give
				// "Item.QA_Transmission : 1/7 2/9".
				return string.Format("{0} : {1}/{2} {3}/{4}", "Item.QA_Transmission", 1, this.destroyedItemNo, 2, this.transmissionItemNo);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_Transmission);
			// The write order matches the constructor's argument order, so the destroyed item's
			// number is always the first field.
			writer.Write<ulong>(this.destroyedItemNo);
			writer.Write<ulong>(this.transmissionItemNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong destroyedItemNo, ulong transmissionItemNo)
		{
			QA_Transmission command = new QA_Transmission(destroyedItemNo, transmissionItemNo);
			command.Execute();
		}
	}
}
