/*
 * Posts a packet under a raw numeric opcode carrying a purchase index and a product index; Send
 * builds the command and executes it immediately.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NPurchase
{
	public class QA_Approval : ICommand
	{
		private uint purchaseIndex;

		private int productIndex;

		public string Description
		{
			get
			{
				return string.Format("NCristalShop.QA_Approval : {0} / {1}", purchaseIndex, productIndex);
			}
		}

		public QA_Approval(uint purchaseIndex, int productIndex)
		{
			this.purchaseIndex = purchaseIndex;
			this.productIndex = productIndex;
		}

		public void Execute()
		{
			Writer writer = new Writer(268637217u);
			// The layout is a uint purchase index followed by an int product index.
			writer.Write(purchaseIndex);
			writer.Write(productIndex);
			Static.Entity.Channel.Post(writer);
		}

		public static void Send(uint purchaseIndex, int productIndex)
		{
			QA_Approval command = new QA_Approval(purchaseIndex, productIndex);
			command.Execute();
		}
	}
}
