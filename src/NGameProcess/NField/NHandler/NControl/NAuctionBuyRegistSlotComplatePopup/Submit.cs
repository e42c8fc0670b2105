namespace NGameProcess.NField.NHandler.NControl.NAuctionBuyRegistSlotComplatePopup
{
	using UnityEngine;

	/// <summary>
	/// Confirm button of the slot-purchase-complete popup. Only OnUp acts; the other events are
	/// ignored.
	/// </summary>
	public class	Submit : NBase.NObject.IHandler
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
			NGameProcess.NField.NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotComplatePopup >.Unload( field.AuctionBuyRegistSlotComplatePopup );
			// Clearing the field drops the stale reference so later checks see the popup as
			// closed.
			field.AuctionBuyRegistSlotComplatePopup = null;

		}

	}
}
