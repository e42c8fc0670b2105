namespace NGameProcess.NField.NHandler.NControl.NAuctionBuyRegistSlotPopup
{
	using Logic;
	using NGameProcess.NField.NFunction;
	using NGameProcess.NField.NFunction.NUI;
	using UnityEngine;

	/// <summary>
	/// Close button of the trade slot purchase popup.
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

			// A second release after the popup is gone does nothing instead of unloading null.
			if( field.AuctionBuyRegistSlotPopup == null ) return;

			NGameProcess.NField.NFunction.NResource.NUI.Loader< NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotPopup >.Unload( field.AuctionBuyRegistSlotPopup );
			field.AuctionBuyRegistSlotPopup = null;

		}

	}

	/// <summary>
	/// Buy button of the trade slot popup: checks cash and slot limit, then sends the purchase
	/// request.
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
            // Ignores presses once the popup has been closed.
            if (field.AuctionBuyRegistSlotPopup == null) return;

            // Stops a new request while the auction cannot take one, so repeated taps do not send
            // duplicate purchases.
            if( !field.Auction.CanUseResponse(true) ) return;

			long cash = Logic.Static.Entity.Account.Cash;		//내캐시
			// Cash left after paying, e.g. 100 cash with a price of 30 leaves 70; a negative
			// result means the player cannot afford it.
			long currentCash = cash - Logic.NConfig.Static.NLogic.Auction.TradeItemExtensionBuyCash;
			// Exactly enough cash, leaving 0, is still allowed.
			if( 0 > currentCash )
			{
                SystemMessage.Notify("Auction_BuyTradeSlotLackCash");
                return;
			}
			

			int tradeItemTotalSpaceSize = Logic.Static.Entity.User.Auction.TotalTradeItemSpaceSize;				//현재 칸
			// The limit counts default slots plus purchasable extensions, e.g. 5 default and 10
			// extensions give 15.
			int maxSize = Logic.NConfig.Static.NLogic.Auction.TradeItemExtensionSpaceMaxSize + Logic.NConfig.Static.NLogic.Auction.TradeItemDefaultSpaceSize;	//확장가능 Max값

			// At or above the limit no more slots may be bought, so reaching it exactly also
			// blocks.
			if( maxSize <= tradeItemTotalSpaceSize )
			{
                SystemMessage.Notify("Auction_SellTradeSpaceMax");
				return;
			}



            // The popup stays open here; only the checks above run on the client.
            Logic.NPerform.NGame.NAuction.QA_TradeItemExtensionSpace.Send();
		}

	}


}
