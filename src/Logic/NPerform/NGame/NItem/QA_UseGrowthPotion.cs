/*
 * Sends one ulong item number under the QA_UseGrowthPotion code; Send creates the command and
 * executes it at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_UseGrowthPotion : ICommand
	{
		private ulong itemNo;

		public QA_UseGrowthPotion(ulong itemNo)
		{
			this.itemNo = itemNo;
		}

		public string Description { get { return string.Format("Item.QA_UseGrowthPotion : {0}", itemNo); } }

		public void Execute()
		{
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_UseGrowthPotion);
			writer.Write(itemNo);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(ulong itemNo)
		{
			QA_UseGrowthPotion that = new QA_UseGrowthPotion(itemNo);
			that.Execute();
		}
	}
}
