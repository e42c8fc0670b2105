/*
 * Handles release of an event-coin buy button. OnUp checks that the bag holds enough of every coin
 * item the product requires, then checks the event purchase limit, and only then loads the shared
 * Field.BuyItemInfo control. LoadComplete opens that control in event-coin mode with the product
 * list and cost.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStore
{
	public class BtnBuy_EventCoin : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_EventCoin(NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.info = info;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;

			// Every required coin item must pass; the first shortfall shows one message and ends
			// the handler.
			foreach (Logic.NTable.NFlyweight.NStore.ProductList.Flyweight.CoinItem coinItem in info.ContentsData.Store.ProductListFlyweight.CoinItems)
			{
				Logic.NFeature.NProperty.Bag.Sort sort;
				bool has = Logic.Static.Entity.User.Bag.SortTree.TryGetValue(coinItem.Code, out sort);

				// A coin item missing from the bag counts as a shortfall. Example: a requirement
				// of 5 with a stack of 3 is rejected, while a stack of 5 passes.
				if (has == false || sort.StackCount < coinItem.Count.Value)
				{
					// The same code is used to look up both the message type and the localized
					// text.
					ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
					ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight binaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(binaryFlyweight.Msg.Value, systemMessageFlyweight.MessageType.Flyweight);

					return;
				}
			}

			// The limit applies only when the product defines one.
			if (info.ContentsData.Store.ProductListFlyweight.EventCountLimit.Null == false)
			{
				int eventCount = NGameProcess.NStatic.NFunction.EventCountLimit.GetCount(info.ContentsData.Store.ProductListFlyweight.EventCountLimit.Code.Flyweight);
				// Reaching the limit blocks: a limit of 3 with 3 counted events is rejected.
				if (info.ContentsData.Store.ProductListFlyweight.EventCountLimit.Count.Value <= eventCount)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventCoinShop_CountLimit");
					return;
				}
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BuyItemInfo != null)
			{
				// A control already held in Field.BuyItemInfo makes this release a no-op.
				return;
			}

			field.BuyItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete);
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.BuyItemInfo objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The loaded control must be the one stored in the Field by OnUp.
			Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);

			NGameObject.NObject.Static.Instance.Field.BuyItemInfo.Control.OpenByEventCoin(info.ContentsData.Store.ProductListFlyweight, info.ContentsData.Store.Cost);
		}
	}
}
