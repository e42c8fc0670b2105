namespace NGameProcess.NField.NHandler.NControl.NAuctionBuyItemComplatePopup
{
	using UnityEngine;

	/// <summary>
	/// Confirm button of the purchase-complete popup. Only OnUp acts; down, long-down and hover are
	/// ignored.
	/// </summary>
	public class Submit : NBase.NObject.IHandler
	{
		//생성자
		public			Submit()
		{
		}


		/// <summary>
		/// Down * Handling event by Game System
		/// </summary>
		public void			OnDown()
		{
		}

		/// <summary>
		/// LongDown * Handling event by Game System
		/// </summary>
		public void			OnLongDown()
		{
		}

		/// <summary>
		/// Hover * Handling event by Game System
		/// </summary>
		public void			OnHover()
		{
		}

		/// <summary>
		/// Up * Handling event by Game System
		/// </summary>
		public void			OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.AuctionBuyItemComplatePopup >.Unload( field.AuctionBuyItemComplatePopup );
			// Clearing the field drops the stale reference so later checks see the popup as
			// closed.
			field.AuctionBuyItemComplatePopup = null;
		}
	}
}
