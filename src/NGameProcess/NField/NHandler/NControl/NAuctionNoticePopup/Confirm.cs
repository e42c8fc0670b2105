namespace NGameProcess.NField.NHandler.NControl.NAuctionNoticePopup
{
	using UnityEngine;

	/// <summary>
	/// Confirm button of the auction notice popup. Only OnUp acts; the other events are ignored.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		//생성자
		public			Confirm()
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
			NGameProcess.NField.NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.AuctionNoticePopup >.Unload( field.AuctionNoticePopup );
			// Clearing the field drops the stale reference so later checks see the popup as
			// closed.
			field.AuctionNoticePopup = null;

		}
	}
}
