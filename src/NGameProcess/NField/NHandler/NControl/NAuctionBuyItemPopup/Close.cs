namespace NGameProcess.NField.NHandler.NControl.NAuctionBuyItemPopup
{
	using UnityEngine;

	/// <summary>
	/// Close button of the item purchase popup. Only OnUp acts; the other events are ignored.
	/// </summary>
	public class	Close : NBase.NObject.IHandler
	{
		//생성자
		public			Close()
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
			NGameProcess.NField.NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.AuctionBuyItemPopup >.Unload( field.AuctionBuyItemPopup );
			// Clearing the field drops the stale reference so later checks see the popup as
			// closed.
			field.AuctionBuyItemPopup = null;
		}
	}
}
