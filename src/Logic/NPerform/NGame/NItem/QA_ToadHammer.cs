/*
 * Posts a request involving a source item and a destination item, written as two ulongs with the
 * source first. Send builds and executes the command.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_ToadHammer : ICommand
	{
		private ulong srcItemNo;

		private ulong dstItemNo;

		public QA_ToadHammer(ulong srcItemNo, ulong dstItemNo)
		{
			this.srcItemNo = srcItemNo;
			this.dstItemNo = dstItemNo;
		}

		public string Description
		{
			get
			{
				// The 1 and 2 are fixed labels for source and destination. For example, 10 and 20
				// print "Item.QA_ToadHammer : 1/10 2/20".
				return string.Format("{0} : {1}/{2} {3}/{4}", "Item.QA_ToadHammer", 1, this.srcItemNo, 2, this.dstItemNo);
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_ToadHammer);
			writer.Write<ulong>(this.srcItemNo);
			writer.Write<ulong>(this.dstItemNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong srcItemNo, ulong dstItemNo)
		{
			QA_ToadHammer command = new QA_ToadHammer(srcItemNo, dstItemNo);
			command.Execute();
		}
	}
}
