/*
 * Handles release of a buy button priced in GoldLeaf. OnUp compares the bag's GoldLeaf with the
 * store cost, shows a not-enough message when short, and otherwise loads the shared
 * Field.BuyItemInfo control. LoadComplete opens it with the product list and cost.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStore
{
	public class BtnBuy_Goldleaf : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_Goldleaf(NGameObject.NControl.NItemPopup.NData.Info info)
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
			long goldLeaf = Logic.Static.Entity.User.Bag.GoldLeaf;

			// Only a balance below cost is rejected: a cost of 100 with exactly 100 GoldLeaf
			// proceeds.
			if (goldLeaf < info.ContentsData.Store.Cost)
			{
				// Message type and localized text come from two tables looked up by the same code.
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("GoldLeafShop_Buy_Not_Enough_GoldLeaf");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight binaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("GoldLeafShop_Buy_Not_Enough_GoldLeaf");
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(binaryFlyweight.Msg.Value, systemMessageFlyweight.MessageType.Flyweight);

				return;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BuyItemInfo != null)
			{
				// A control already held in Field.BuyItemInfo makes this release a no-op.
				return;
			}

			field.BuyItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete);
		}

		public void LoadComplete(NGameObject.NObject.NField.NControl.BuyItemInfo objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The loaded control must be the one stored in the Field by OnUp.
			Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);

			NGameObject.NObject.Static.Instance.Field.BuyItemInfo.Control.Open(info.ContentsData.Store.ProductListFlyweight, info.ContentsData.Store.Cost);
		}
	}
}
