/*
 * Builds the store detail popup for a package product and then counts down its sale time.
 * InitSetting hides the optional widgets, looks up the shop row into cristalShopFly, wires the
 * close and direct-buy handlers and resets the timer state. Open fills in the price and the
 * purchase limits, and may disable the buy button. Once Open has started a time limit, LateUpdate
 * refreshes the remaining-time text about once a second. LateUpdate reads the field that
 * InitSetting fills, so InitSetting must run before Open.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NStore.NSet
{
    using ClientLogic.Table.NFlyweight.NLanguage;
	using Logic.NTable.NDynamic;
	using Static = Logic.NTable.NDynamic.Static;
    using Logic.NTable.NFlyweight.NItem;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
    using PackageItems = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.PackageItems;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStore;
    using NGameProcess.NStatic.NFunction;
    using UIBase.NComponent;
    using UnityEngine;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;

    public class StorePackageItemsSet : ISet
    {
        public UIBase.NComponent.CUIText TextCountLimit;
        public UIBase.NComponent.CUIText TextSellDesc;
        public UIBase.NComponent.CUIText Cost;
        public UIBase.NComponent.CUIButton BtnBuy;
		public NGameObject.NControl.NItemInfoPopupNew.NCommon.BasePackageItemsSet BasePackageItemsSet;

		/// <summary>
		/// Shop row stored by InitSetting and used by LateUpdate; Open looks the row up again into
		/// a local of the same name.
		/// </summary>
		private CristalShop cristalShopFly;

		/// <summary>
		/// Realtime of the last countdown refresh; LateUpdate waits until at least one second has
		/// passed since this value.
		/// </summary>
		private float lastUpdateSec;
		/// <summary>
		/// Remaining sale seconds; Open stores an absolute realtime here and the first LateUpdate
		/// turns it into a relative value.
		/// </summary>
		private float endSec;
		/// <summary>
		/// Gates LateUpdate; true only from a time-limited Open until the countdown reaches zero.
		/// </summary>
		private bool eventTimeLimit;

		public override void InitSetting(InfoData infoData)
		{
			CristalShopInfo focusInfo = infoData as CristalShopInfo;

			// Every optional widget starts hidden, so one that Open does not re-enable stays
			// hidden for this product.
			this.TextCountLimit.gameObject.SetActive( false );
			this.TextSellDesc.gameObject.SetActive( false );
			this.Cost.gameObject.SetActive( false );
			this.BtnBuy.gameObject.SetActive( false );

			this.cristalShopFly = Static.Instance.CristalShopContainer.Search( focusInfo.CristalShopIndex );

			this.eventTimeLimit = false;
			this.lastUpdateSec = Time.realtimeSinceStartup;
			this.endSec = 0;
			
			this.BasePackageItemsSet.BtnClose.Handler = new Close();
			this.Cost.SetText( string.Empty );

			this.BtnBuy.Handler = new BtnDirectBuy( focusInfo.CristalShopIndex );
			this.BtnBuy.SetReturnKey( string.Empty );

			// The close button is pushed once here, not on each Open.
			StackBackButton.Push( this.BasePackageItemsSet.BtnClose );
		}

		public override bool Open(InfoData infoData)
		{
			CristalShopInfo focusInfo = infoData as CristalShopInfo;
			StoreInfo.OpenType openType = (StoreInfo.OpenType)focusInfo.OpenType;
			// Only open types strictly between None and PackageItemDetail are shown; any other
			// type makes Open return false before anything is set.
			if(!(openType > StoreInfo.OpenType.None && StoreInfo.OpenType.PackageItemDetail > openType)) return false;

			CristalShop cristalShopFly = Static.Instance.CristalShopContainer.Search( focusInfo.CristalShopIndex );
			PackageItems.BasePopupSetting( this.BasePackageItemsSet, infoData, 4 );
			
			this.Cost.gameObject.SetActive( true );
			this.BtnBuy.gameObject.SetActive( true );
			
			{
				// Without a discount the cost is just the price with group separators, for example
				// 1000 becomes "1,000".
				string costText = string.Format( "{0:n0}", cristalShopFly.Price );
				if( cristalShopFly.Price != cristalShopFly.discountPrice )
				{
					// Discount is divided by ten for a one-decimal percent: Price 1000,
					// discountPrice 800 and Discount 200 give a struck-out 1,000, then (20.0%),
					// then 800.
					costText = string.Format( "[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", cristalShopFly.Price, cristalShopFly.Discount / 10.0f, cristalShopFly.discountPrice );
				}
				int hottimeDCPrice = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice( cristalShopFly );
				// The hot-time price replaces both texts only when it differs from the price and
				// from the discount price, and it is shown without a strike-through.
				if( cristalShopFly.Price != hottimeDCPrice && cristalShopFly.discountPrice != hottimeDCPrice )
				{
					costText = string.Format( "{0:n0}", hottimeDCPrice );
				}
				this.Cost.SetText( costText );
			}
			if( openType == StoreInfo.OpenType.DirectBuy ) this.BtnBuy.SetState( true, true );

			// An empty package returns false after the cost and buy button are already active.
			if( 0 == cristalShopFly.PackageItemList.Count ) return false;
			
			foreach( CristalShop.PackageItemData packageItemData in cristalShopFly.PackageItemList )
			{
				Item.BinaryFlyweight itemFlyweight = packageItemData.ItemFlyweight;
				// Any gendered equip item in the package that does not match the player's gender
				// disables buying, even if every other item matches.
				if( !itemFlyweight.Equip.Null && null != itemFlyweight.Equip.GenderRef && !itemFlyweight.Equip.GenderRef.Equals( Logic.Static.Entity.User.Property.Player.Gender ) )
				{
					this.BtnBuy.SetState( false, true );
					this.BtnBuy.SetReturnKey( "CashShop_InvalidGender_Buy" );
				}
			}
			
			if( cristalShopFly.UseCountLimit )
			{
				string buyerText = string.Empty;
				if( Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Account == cristalShopFly.CountLimit.Buyer )
				{
					buyerText = Language.Static.Instance.GetMessage( "ItemInfoPopup_CristalShop_Account_Buyer" );
				}
				else if( Logic.NTable.NDynamic.CountLimit.SubFlyweight.EBuyer.Character == cristalShopFly.CountLimit.Buyer )
				{
					buyerText = Language.Static.Instance.GetMessage( "ItemInfoPopup_CristalShop_Character_Buyer" );
				}
				
				this.TextCountLimit.gameObject.SetActive( true );
				this.TextCountLimit.SetText( buyerText );
				
				{
					int count = 0;
					NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit( cristalShopFly.CountLimit, out count );
					// Stored Count is the cap; once the player's count reaches it, buying is
					// disabled.
					if( cristalShopFly.CountLimit.Count <= count )
					{
						this.BtnBuy.SetState( false, true );
						this.BtnBuy.SetReturnKey( "ItemINfoPopup_CristalShop_CountLimit_End" );
					}
				}
			}
			
			if( cristalShopFly.UseTimeLimit )
			{
				this.TextSellDesc.gameObject.SetActive( true );

				System.TimeSpan durationSec = ( cristalShopFly.TimeLimitEndTime - Swift.Infra.Clock.Static.ServerTime.LocalTime() );
				
				this.eventTimeLimit = true;
				// Zeroing lastUpdateSec makes the first LateUpdate compute term as the full
				// realtime. Opening at realtime 100 with 3600s left gives endSec 3700; a refresh
				// at 100.5 subtracts 100.5, leaving 3599.5 seconds.
				this.lastUpdateSec = 0;
				this.endSec = Time.realtimeSinceStartup + (float)durationSec.TotalSeconds;
			}
			else if( cristalShopFly.ShowDateTime )
			{
				string headerText = Language.Static.Instance.GetMessage( "ItemInfoPopup_ShowDateTime_Desc" );

				int _startYear = cristalShopFly.SellStartTime.Year;
				int _startMonth = cristalShopFly.SellStartTime.Month;
				int _startDay = cristalShopFly.SellStartTime.Day;

				// Month and day are not zero-padded.
				string startTimeText = _startYear + "." + _startMonth + "." + _startDay;

				int _endYear = cristalShopFly.SellEndTime.Year;
				int _endMonth = cristalShopFly.SellEndTime.Month;
				int _endDay = cristalShopFly.SellEndTime.Day;

				string endTimeText = _endYear + "." + _endMonth + "." + _endDay;

				string sellTimeText = headerText + startTimeText + "~" + endTimeText;

				this.TextSellDesc.gameObject.SetActive( true );
				this.TextSellDesc.SetText( sellTimeText );
			}

			return true;
		}
        
		public override void MultipleOpen(InfoData infoData)
		{
		}

		public override void MultipleClose()
		{
		}

		public override void ValuationEffectStart(InfoData infoData)
		{
		}
        
		/// <summary>
		/// Each refresh subtracts the real elapsed time and rebuilds the text. It stops the
		/// countdown and disables buying once the time runs out or the count limit is reached.
		/// </summary>
		private void LateUpdate()
		{
			if( false == eventTimeLimit ) return;
			if( Time.realtimeSinceStartup < ( lastUpdateSec + 1.0f ) ) return;

			float term = Time.realtimeSinceStartup - lastUpdateSec;
			lastUpdateSec = Time.realtimeSinceStartup;

			endSec = endSec - term;

			bool buyable = false;

			if( cristalShopFly.UseCountLimit )
			{
				int count = 0;
				NGameProcess.NStatic.NFunction.CountLimit.GetCountLimit( cristalShopFly.CountLimit, out count );
				if( cristalShopFly.CountLimit.Count <= count )
				{
					// A reached count limit forces the countdown to its end, and the flag later
					// switches the button's return key to the count-limit message.
					buyable = true;
					endSec = 0;
				}
			}

			int restSec = (int)endSec;
			int restSecToday = restSec % 60;
			int restMinToday = ( restSec / 60 ) % 60;
			int restHourToday = ( restSec / 3600 ) % 24;
			// The units use fixed lengths: a month is 30 days (2592000s) and a year is 360 days
			// (31104000s).
			int restDayMonth = ( restSec / 86400 ) % 30; // NOTE: 정확하지 않습니다.
			int restMonthYear = ( restSec / 2592000 ) % 12; // NOTE: 정확하지 않습니다.
			int restYear = restSec / 31104000; // NOTE: 정확하지 않습니다.

			string result = string.Empty;
			// Leading zero units are skipped, but once a larger unit is written, smaller units
			// print 0. For example, 90061s gives 1 day, 1 hour and 1 minute; seconds are never
			// shown.
			if( 0 < restYear ) result = restYear + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Year" );
			if( 0 < restMonthYear ) result = result + restMonthYear + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Month" );
			else if( false == string.IsNullOrEmpty( result ) ) result = result + "0" + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Month" );
			if( 0 < restDayMonth ) result = result + restDayMonth + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Day" );
			else if( false == string.IsNullOrEmpty( result ) ) result = result + "0" + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Day" );
			if( 0 < restHourToday ) result = result + restHourToday + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Hour" );
			else if( false == string.IsNullOrEmpty( result ) ) result = result + "0" + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Hour" );
			if( 0 <= restMinToday ) result = result + restMinToday + Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Min" );

			string header = Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_Desc" );
			result = header + result;

			// Once the countdown reaches zero, the text is replaced with the end message and
			// eventTimeLimit goes false, so refreshing stops.
			if( 0 >= endSec )
			{
				result = Language.Static.Instance.GetMessage( "ItemInfoPopup_TimeLimit_End" );
				eventTimeLimit = false;

				this.BtnBuy.SetState( false, true );
				this.BtnBuy.SetReturnKey( "ItemINfoPopup_CristalShop_TimeLimit_End" );

				if( buyable )
				{
					this.BtnBuy.SetReturnKey( "ItemINfoPopup_CristalShop_CountLimit_End" );
				}
			}

			TextSellDesc.SetText( result );
		}
    }
}
