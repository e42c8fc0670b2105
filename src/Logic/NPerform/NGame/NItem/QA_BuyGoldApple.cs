/*
 * Sends a shop index and a coupon flag under the QA_BuyGoldApple code, with Send building and
 * executing the command at once.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NItem
{
	public class QA_BuyGoldApple : ICommand
	{
		private int shopIndex;
		private bool useCoupon;

		public QA_BuyGoldApple(int shopIndex, bool useCoupon)
		{
			this.shopIndex = shopIndex;
			this.useCoupon = useCoupon;
		}

		public string Description { get { return string.Format("Item.QA_BuyGoldApple : {0} / {1}", shopIndex, useCoupon); } }

		public void Execute()
		{
			// The int shop index is written before the bool flag; the reading side depends on this
			// order.
			Writer writer = new Writer(Logic.NProtocol.NCode.Game.Item.QA_BuyGoldApple);
			writer.Write(shopIndex);
			writer.Write(useCoupon);
			Logic.Static.Entity.Channel.Post(writer);
		}

		public static void Send(int shopIndex, bool useCoupon)
		{
			QA_BuyGoldApple that = new QA_BuyGoldApple(shopIndex, useCoupon);
			that.Execute();
		}
	}
}
