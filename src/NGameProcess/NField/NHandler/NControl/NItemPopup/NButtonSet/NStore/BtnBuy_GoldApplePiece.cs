/*
 * Handles release of a buy button with no balance check: it loads the shared Field.BuyItemInfo
 * control unless one is already held, and LoadComplete opens it in event-coin mode with the
 * product list and cost from the item popup's store data.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStore
{
	public class BtnBuy_GoldApplePiece : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_GoldApplePiece(
			NGameObject.NControl.NItemPopup.NData.Info info)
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A non-null Field.BuyItemInfo blocks a second load, so repeated releases open only
			// one control.
			if (field.BuyItemInfo != null)
			{
				return;
			}

			field.BuyItemInfo = 
				NGameProcess.NField.NFunction.NResource.NUI.Loader
				<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete);
		}

		void LoadComplete(NGameObject.NObject.NField.NControl.BuyItemInfo objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The loaded control must be the one stored in the Field by OnUp.
			Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);

			NGameObject.NObject.Static.Instance.Field.BuyItemInfo.Control.OpenByEventCoin(info.ContentsData.Store.ProductListFlyweight, info.ContentsData.Store.Cost);
		}
	}
}
