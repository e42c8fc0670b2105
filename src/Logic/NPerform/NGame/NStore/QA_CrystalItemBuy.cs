using System.Collections.Generic;

using Swift.Infra.Network.Packet;
using static Logic.NProtocol.NCode.Game;
using Logic.NPerform.NGame.NStore;

namespace Logic.NPerform.NGame.NStore
{
	// 크리스탈 샵 아이템 구매 신청
	public class QA_CrystalItemBuy : ICommand
	{
		/// <summary>
		/// Keyed by crystal shop item index, so adding the same key again replaces the entry
		/// instead of duplicating it.
		/// </summary>
		public class PurchaseItems
		{
			// 크리스탈 샵에서 구매할 아이템 목록Dictionary(int key : crystalshopitemindex)
			public Dictionary<int, BuyItems> PurchaseTree = new Dictionary<int, BuyItems>();

			// 구매할 아이템 정보. list는 받기만함으로 여기서는 키 밸류로 대신 가지고 있음
			public class BuyItems
			{
				public int CrystalShopFlyIndex;		// 크리스탈 샵 플라이웨이트 인덱스
				public int CrystalShopItemFlyIndex; // 크리스탈 샵 아이템 플라이웨이트 인덱스
				public int StoreIndex;				// 크리스탈 상품 인덱스
				public int CatalogIndex;			// 크리스탈 샵 카탈로그 인덱스

				public BuyItems(int crystalShopFlyIndex, int crystalShopItemFlyIndex, int storeIndex, int catalogIndex)
				{
					CrystalShopFlyIndex = crystalShopFlyIndex;
					CrystalShopItemFlyIndex = crystalShopItemFlyIndex;
					StoreIndex = storeIndex;
					CatalogIndex = catalogIndex;
				}
			}

		}

		private uint packetFrame;
		private PurchaseItems purchaseItems;

		public QA_CrystalItemBuy(uint packetFrame, PurchaseItems purchaseItems)
		{
			this.packetFrame = packetFrame;
			this.purchaseItems = purchaseItems;
		}

		public string Description
		{
			get
			{
				return string.Format("NCrystalShop.QA_CrystalItemBuy : ");
			}
		}

		/// <summary>
		/// Writes the frame, the entry count as an int, then four ints per entry in the
		/// dictionary's enumeration order; an empty tree still sends a zero count.
		/// </summary>
		public void Execute()
		{
			int packetItemCount = purchaseItems.PurchaseTree.Count;

			Writer writer = new Writer(Store.QA_CrystalItemBuy);

			writer.Write(packetFrame);
			writer.Write(packetItemCount);

			foreach (var treeItem in purchaseItems.PurchaseTree)
			{
				writer.Write(treeItem.Value.CrystalShopFlyIndex);
				writer.Write(treeItem.Value.CrystalShopItemFlyIndex);
				writer.Write(treeItem.Value.StoreIndex);
				writer.Write(treeItem.Value.CatalogIndex);
			}

			Static.Entity.Channel.Post(writer);
		}

		public static void Send(uint packetFrame, PurchaseItems purchaseItems)
		{
			QA_CrystalItemBuy control = new QA_CrystalItemBuy(packetFrame, purchaseItems);
			control.Execute();
		}
	}
}
