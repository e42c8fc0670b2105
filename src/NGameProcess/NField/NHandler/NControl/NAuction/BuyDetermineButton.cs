/*
 * Auction button handler built around one auction item passed to its constructor. On release it
 * asks the field's auction whether a response can be used, passing true, and returns early when
 * the answer is false.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameProcess.NField.NFunction;
using UnityEngine;
using Debug = Swift.Infra.Trace;



namespace NGameProcess.NField.NHandler.NControl.NAuction
{
	public class BuyDetermineButton : NBase.NObject.IHandler
	{
		private Logic.NFeature.NProperty.Auction.AuctionItem auctionItem = null;
		public BuyDetermineButton( Logic.NFeature.NProperty.Auction.AuctionItem auctionItem )
		{
			this.auctionItem = auctionItem;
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
			var field = NGameObject.NObject.Static.Instance.Field;
			if( field.Auction.CanUseResponse( true ) == false )
				return;
		}
	}
}
