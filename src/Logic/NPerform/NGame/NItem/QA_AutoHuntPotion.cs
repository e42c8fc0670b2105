/*
 * Posts an auto-hunt potion request whose payload is one ulong item number. Send constructs the
 * command and calls Execute.
 */
namespace Logic.NPerform.NGame.NItem
{
	using Swift.Infra.Network;

	public class QA_AutoHuntPotion : ICommand
	{
		private ulong itemNo;

		public QA_AutoHuntPotion(ulong itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description
		{
			get
			{
				// The 1 is fixed text, not a count; only itemNo varies. For example, itemNo 42
				// gives "Item.QA_AutoHuntPotion : 1/42".
				string @string = string.Format("{0} : {1}/{2}", "Item.QA_AutoHuntPotion", 1, this.itemNo);
				return @string;
			}
		}

		public void Execute()
		{
			Swift.Infra.Network.Packet.Writer writer = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Item.QA_AutoHuntPotion);
			writer.Write<ulong>(this.itemNo);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo)
		{
			QA_AutoHuntPotion command = new QA_AutoHuntPotion(itemNo);
			command.Execute();
		}
	}
}
