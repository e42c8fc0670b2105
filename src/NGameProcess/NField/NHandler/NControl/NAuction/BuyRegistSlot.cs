/*
 * Opens the auction popup for buying extra registration slots. Release starts a UI load only when
 * the field holds no such popup, and it stores the loader's result on the field at once, so later
 * taps return early while one is held. On load complete, the raw object goes to the field first.
 * The popup then gets its cash price, a price color that depends on the account's cash, a
 * localized confirmation line and button handlers, and finally its font.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction;
using UnityEngine;



namespace NGameProcess.NField.NHandler.NControl.NAuction
{
	public class BuyRegistSlot : NBase.NObject.IHandler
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
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if( field.AuctionBuyRegistSlotPopup != null )
				return;

			field.AuctionBuyRegistSlotPopup =
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotPopup>.Load( LoadComplateUI );
		}

		private void LoadComplateUI(NGameObject.NObject.NField.NControl.AuctionBuyRegistSlotPopup objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			// The assert expects the delivered control to be the same one the field already holds.
			Swift.Infra.Trace.Assert( objectControl == field.AuctionBuyRegistSlotPopup );

			field.AuctionBuyRegistSlotPopup.Control.Enable( true );
			int cashMaxBuyCount = Logic.NConfig.Static.NLogic.Auction.TradeItemExtensionBuyCash;
			string buyCashText = NFunction.Common.FormatMoneyType( (ulong)cashMaxBuyCount);
			field.AuctionBuyRegistSlotPopup.Control.Cristal1.SetText( buyCashText.ToString(), false );
			// A negative difference means the account cannot cover the price: cash 300 against a
			// price of 500 gives -200, so the price turns red; any other result turns it orange.
			var difference = Logic.Static.Entity.Account.Cash - cashMaxBuyCount;
			if( 0 > difference )
			{
				field.AuctionBuyRegistSlotPopup.Control.Cristal1.SetColor( Color.red );
			}
			else
			{
				field.AuctionBuyRegistSlotPopup.Control.Cristal1.SetColor( new Color( 0.9f, 0.5f, 0f ) );
			}

			string buyCashCheckText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "AuctionBuyRegistSlotPopup_Text3" );
			// The localized message is a format string whose first placeholder gets the formatted
			// price.
			string finalText = string.Format( buyCashCheckText, buyCashText );
			field.AuctionBuyRegistSlotPopup.Control.Cristal2.SetText( finalText.ToString(), false );
			// 구매 버튼
			field.AuctionBuyRegistSlotPopup.Control.SubmitButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NAuctionBuyRegistSlotPopup.Submit();
			//취소
			field.AuctionBuyRegistSlotPopup.Control.CancelButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NAuctionBuyRegistSlotPopup.Close();
		}

		private void LoadComplateUI(UnityEngine.Object obj, NGameObject.NResource.IContext context)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			field.LoadCompleteUI(obj, context);

			// The popup is read back from the field, so this setup relies on the field holding it
			// after LoadCompleteUI.
			LoadComplateUI( field.AuctionBuyRegistSlotPopup );

			Common.SetFont( field.AuctionBuyRegistSlotPopup.Control );
		}
	}
}
