namespace NGameProcess.NField.NFunction
{
	using Loader = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionNoticePopup>;

	/// <summary>
	/// The auction house: it opens by asking the server (the answer shows it), and its popups.
	/// </summary>
	public static class Auction
	{
		/// <summary>
		/// Asks to open the auction with the version of the auction table the client holds.
		/// </summary>
		public static void OpenAuctionSend()
		{
			Logic.NPerform.NGame.NAuction.QA_AuctionOpen.Send(Logic.NTable.NDynamic.Static.Instance.AuctionContainer.Version);
		}

		/// <summary>
		/// A search asked again too soon: the notice tells the player to wait.
		/// </summary>
		public static void LoadAuctionNotice()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.AuctionNoticePopup)
				return;

			field.AuctionNoticePopup = Loader.Load(LoadCompleteNotice);
		}

		private static void LoadCompleteNotice(NGameObject.NObject.NField.NControl.AuctionNoticePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.AuctionNoticePopup);

			objectControl.Control.OnNotice();
			objectControl.Control.ConfirmButton.Handler = new NHandler.NControl.NAuctionNoticePopup.Confirm();
			objectControl.Control.Enable(true);
		}

		/// <summary>
		/// Shows the buy or the sell tab of the open auction.
		/// </summary>
		public static void SelectItemTab(NGameObject.NControl.Auction.EItemTab itemTab)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.Auction || null == field.Auction.Control)
				return;

			bool buy = NGameObject.NControl.Auction.EItemTab.Buy == itemTab;
			field.Auction.Control.buyTab.SetActive(buy);
			field.Auction.Control.SellTab.SetActive(!buy);
		}

		/// <summary>
		/// Every popup of the auction closes (the auction window itself stays).
		/// </summary>
		public static void AuctionPopupAllClose()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field)
				return;

			Unload(field.AuctionSellInfoPopup); field.AuctionSellInfoPopup = null;
			Unload(field.AuctionRegistPopup); field.AuctionRegistPopup = null;
			Unload(field.AuctionBuyRegistSlotPopup); field.AuctionBuyRegistSlotPopup = null;
			Unload(field.AuctionBuyItemPopup); field.AuctionBuyItemPopup = null;
			Unload(field.AuctionBuyItemComplatePopup); field.AuctionBuyItemComplatePopup = null;
			Unload(field.AuctionTradeCancelPopup); field.AuctionTradeCancelPopup = null;
			Unload(field.AuctionBuyRegistSlotComplatePopup); field.AuctionBuyRegistSlotComplatePopup = null;
			Unload(field.AuctionSoldOutPopup); field.AuctionSoldOutPopup = null;
			NGameObject.NObject.NField.NControl.AuctionNoticePopup.Close();
			Unload(field.AuctionOverhaulPopup); field.AuctionOverhaulPopup = null;
			Unload(field.AuctionUnablePopup); field.AuctionUnablePopup = null;
		}

		private static void Unload<T>(T objectControl) where T : NGameObject.NObject.AObjectControl, new()
		{
			NResource.NUI.Loader<T>.Unload(objectControl);
		}
	}
}
