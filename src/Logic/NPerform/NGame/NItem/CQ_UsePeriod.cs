/*
 * Posts a use request for a period item, made of the item handle and a package index. Send creates
 * the command and calls Execute straight away.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class CQ_UsePeriod : ICommand
	{
		private ulong itemHandle;

		private ushort packageIndex;

		public CQ_UsePeriod(ulong itemHandle, ushort packageIndex)
		{
			this.itemHandle = itemHandle;
			this.packageIndex = packageIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("Item.CQ_UsePeriod : {0} / {1} ", this.itemHandle, this.packageIndex);
			}
		}

		public void Execute()
		{
			// The packet code here is a numeric literal rather than a named NCode constant. The
			// payload is the ulong handle followed by the ushort package index.
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(268634122u);
			writer.Write<ulong>(this.itemHandle);
			writer.Write<ushort>(this.packageIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemHandle, ushort packageIndex)
		{
			CQ_UsePeriod command = new CQ_UsePeriod(itemHandle, packageIndex);
			command.Execute();
		}
	}
}
