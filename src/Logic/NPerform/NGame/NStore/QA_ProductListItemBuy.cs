/*
 * Sends a purchase request made of a product list index followed by an item index, through a
 * static Send that builds the command and runs Execute. Nothing local changes.
 */
using Swift.Infra.Network.Packet;
using static Logic.NProtocol.NCode.Game;

namespace Logic.NPerform.NGame.NStore
{
	// 테마던전 프로덕트 리스트 구매
	public class QA_ProductListItemBuy : ICommand
	{
		private int productListIndex;
		private int itemIndex;

		public QA_ProductListItemBuy(int productListIndex, int itemIndex)
		{
			this.productListIndex = productListIndex;
			this.itemIndex = itemIndex;
		}

		public string Description
		{
			get
			{
				return string.Format("ThemaDungeon.QA_ProductListItemBuy {0} / {1}", productListIndex, itemIndex);
			}
		}

		public void Execute()
		{
			// Both indices go out as ints, list index first.
			Writer packet = new Writer(Store.QA_ProductListItemBuy);
			packet.Write(productListIndex);
			packet.Write(itemIndex);
			Static.Entity.Channel.Post(packet);
		}

		public static void Send(int productListIndex, int itemIndex)
		{
			QA_ProductListItemBuy control = new QA_ProductListItemBuy(productListIndex, itemIndex);
			control.Execute();
		}
	}
}
