namespace NGameProcess.NField.NHandler.NControl.NAuctionSoldOutPopup
{
	using UnityEngine;

	/// <summary>
	/// Cancel button of the sold-out popup. Only OnUp acts; the other events are ignored.
	/// </summary>
	public class Cancel : NBase.NObject.IHandler
	{
		//생성자
		public			Cancel()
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
			NGameProcess.NField.NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.AuctionSoldOutPopup >.Unload( field.AuctionSoldOutPopup );
			// Clearing the field drops the stale reference so later checks see the popup as
			// closed.
			field.AuctionSoldOutPopup = null;

		}
	}
}
