/*
 * Posts a masterpiece request that names three items by handle: the masterpiece item, a base item
 * and a cost item. Send builds the command, and Execute writes the three ulongs in that order.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_MasterPiece : ICommand
	{
		private ulong masterPieceItemHandle;

		/// <summary>
		/// Holds the constructor's baseItemHandle argument and is the second value written.
		/// </summary>
		private ulong bsaeItemHandle;

		private ulong costItemHandle;

		public QA_MasterPiece(ulong masterPieceItemHandle, ulong baseItemHandle, ulong costItemHandle)
		{
			this.masterPieceItemHandle = masterPieceItemHandle;
			this.bsaeItemHandle = baseItemHandle;
			this.costItemHandle = costItemHandle;
		}

		public string Description
		{
			get
			{
				// Only the masterpiece handle shows in this text; the base and cost handles are
				// left out.
				string @string = string.Format("Item.QA_MasterPiece : 1/{0}", this.masterPieceItemHandle);
				return @string;
			}
		}

		public void Execute()
		{
			// The code is a numeric literal, and the three handles follow it in constructor order.
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(268634167u);
			writer.Write<ulong>(this.masterPieceItemHandle);
			writer.Write<ulong>(this.bsaeItemHandle);
			writer.Write<ulong>(this.costItemHandle);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong masterPieceItemHandle, ulong baseItemHandle, ulong costItemHandle)
		{
			QA_MasterPiece command = new QA_MasterPiece(masterPieceItemHandle, baseItemHandle, costItemHandle);
			command.Execute();
		}
	}
}
