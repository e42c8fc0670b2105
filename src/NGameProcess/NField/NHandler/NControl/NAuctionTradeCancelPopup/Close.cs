/*
 * Closes the auction trade-cancel popup on release: only OnUp acts, unloading the popup through
 * the UI loader and nulling the field's reference so the popup no longer counts as open.
 */
namespace NGameProcess.NField.NHandler.NControl.NAuctionTradeCancelPopup
{
	using NGameObject.NObject;
	using NGameObject.NObject.NField.NControl;
	using NGameProcess.NField.NFunction.NResource.NUI;

	public class Close : NBase.NObject.IHandler
	{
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
			NGameObject.NObject.Field field = (NGameObject.NObject.Field)Static.Instance.Field;

			Loader<AuctionTradeCancelPopup>.Unload(field.AuctionTradeCancelPopup);
			field.AuctionTradeCancelPopup = null;
		}
	}
}
