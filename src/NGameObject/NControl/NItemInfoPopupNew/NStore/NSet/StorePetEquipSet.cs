/*
 * Builds the store detail popup for a single pet-equip product and can also open a side copy that
 * details one item of a package. InitSetting hides the optional widgets, caches the shop row into
 * cristalShopFly, wires the close and direct-buy handlers and resets the timer. Open then fills in
 * the price, the gender, period and count restrictions, and the sale time. MultipleOpen handles
 * only the PackageItemDetail open type: it looks up the chosen package entry, shows that entry's
 * own price and period, and shifts the set left. LateUpdate runs the same once-a-second countdown
 * from the cristalShopFly field, so InitSetting must run before Open starts a time limit.
 */
namespace NGameObject.NControl.NItemInfoPopupNew.NStore.NSet
{
    using ClientLogic.Table.NFlyweight.NLanguage;
	using UIBase.NComponent;
	using Logic.NTable.NDynamic;
	using Static = Logic.NTable.NDynamic.Static;
    using Logic.NTable.NFlyweight.NItem;
    using Logic.NTable.NFlyweight.NStatic;
    using static NGameObject.NObject.NField.NControl.ItemInfoPopup;
    using NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStore;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon;
    using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem;
    using NGameProcess.NStatic.NFunction;
    using UnityEngine;

    public class StorePetEquipSet : ISet
    {
        public UIBase.NComponent.CUIText TextCountLimit;
        public UIBase.NComponent.CUIText TextPeriod;
        public UIBase.NComponent.CUIText TextSellDesc;
        public UIBase.NComponent.CUIText Cost;
        public UIBase.NComponent.CUIButton BtnBuy;
		public NGameObject.NControl.NItemInfoPopupNew.NCommon.BaseEquipSet BaseEquipSet;

		/// <summary>
		/// Filled by InitSetting and read by LateUpdate; Open and MultipleOpen each look the row up
		/// again into a local.
		/// </summary>
		private CristalShop cristalShopFly;

		private float lastUpdateSec;
		/// <summary>
		/// Holds the absolute end realtime after Open; the first LateUpdate converts it to
		/// remaining seconds.
		/// </summary>
		private float endSec;
		private bool eventTimeLimit;

		public override void InitSetting(InfoData infoData)
		{
			CristalShopInfo focusInfo = infoData as CristalShopInfo;

			// The optional widgets, including the bind label, start hidden so that only the parts
			// Open enables appear.
			this.TextCountLimit.gameObject.SetActive( false );
			this.TextPeriod.gameObject.SetActive( false );
			this.TextSellDesc.gameObject.SetActive( false );
			this.Cost.gameObject.SetActive( false );
			this.BtnBuy.gameObject.SetActive( false );
			this.BaseEquipSet.SingleItem.BindLabel.gameObject.SetActive( false );

			this.cristalShopFly = Static.Instance.CristalShopContainer.Search( focusInfo.CristalShopIndex );

			this.eventTimeLimit = false;
			this.lastUpdateSec = Time.realtimeSinceStartup;
			this.endSec = 0;
			
			this.BaseEquipSet.BtnClose.Handler = new Close();
			this.Cost.SetText( string.Empty );

			this.BtnBuy.Handler = new BtnDirectBuy( focusInfo.CristalShopIndex );
			this.BtnBuy.SetReturnKey( string.Empty );

			StackBackButton.Push( this.BaseEquipSet.BtnClose );
		}

		public override bool Open(InfoData infoData)
		{
			CristalShopInfo focusInfo = infoData as CristalShopInfo;
			StoreInfo.OpenType openType = (StoreInfo.OpenType)focusInfo.OpenType;
			// Accepts only open types strictly between None and PackageItemDetail;
			// PackageItemDetail itself goes through MultipleOpen instead.
			if(!(openType > StoreInfo.OpenType.None && StoreInfo.OpenType.PackageItemDetail > openType)) return false;

			CristalShop cristalShopFly = Static.Instance.CristalShopContainer.Search( focusInfo.CristalShopIndex );
			PetEquipInfo.BasePopupSetting( BaseEquipSet, infoData );

			this.Cost.gameObject.SetActive( true );
			this.BtnBuy.gameObject.SetActive( true );
			
			{
				// Plain price with separators, for example 2500 becomes "2,500".
				string costText = string.Format( "{0:n0}", cristalShopFly.Price );
				if( cristalShopFly.Price != cristalShopFly.discountPrice )
				{
					// Discount is divided by 10 for the percent text, so Discount 150 reads
					// "15.0%".
					costText = string.Format( "[888888][s]{0:n0}[/s] [FF0000]({1:n1}%) [FFFFFF]{2:n0}", cristalShopFly.Price, cristalShopFly.Discount / 10.0f, cristalShopFly.discountPrice );
				}
				int hottimeDCPrice = NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType.NCommon.Common.GetHottimeDCPrice( cristalShopFly );
				// The hot-time price overrides only when it matches neither the base price nor the
				// discount price.
				if( cristalShopFly.Price != hottimeDCPrice && cristalShopFly.discountPrice != hottimeDCPrice )
				{
					costText = string.Format( "{0:n0}", hottimeDCPrice );
				}
				this.Cost.SetText( costText );
			}

			if( openType == StoreInfo.OpenType.DirectBuy ) this.BtnBuy.SetState( true, true );

			// Remembers the first gender found among the package's gendered equip items. A later
			// item with a different gender ends the scan, but the first gender stays the one
			// checked.
			Gender.Flyweight prevGenderFlyweight = null;
			foreach( CristalShop.PackageItemData packageItemData in cristalShopFly.PackageItemList )
			{
				Item.BinaryFlyweight itemFlyweight = packageItemData.ItemFlyweight;
				if( false == itemFlyweight.Equip.Null && null != itemFlyweight.Equip.GenderRef )
				{
					Gender.Flyweight currGenderFlyweight = itemFlyweight.Equip.GenderRef;
					if( null == prevGenderFlyweight ) prevGenderFlyweight = currGenderFlyweight;
					else if( prevGenderFlyweight != currGenderFlyweight ) break;
				}
			}

			// Buying is disabled only when a package gender was found and does not match the
			// player's gender; a package with no gendered items passes.
			if( null != prevGenderFlyweight && false == prevGenderFlyweight.Equals( Logic.Static.Entity.User.Property.Player.Gender ) )
			{
				this.BtnBuy.SetState( false, true );
				this.BtnBuy.SetReturnKey( "CashShop_InvalidGender_Buy" );
			}
			
			// The focused item is checked separately, so either mismatch disables buying with the
			// same message key.
			if( false == focusInfo.FocusItemFlyweight.Equip.Null && null != focusInfo.FocusItemFlyweight.Equip.GenderRef && false == focusInfo.FocusItemFlyweight.Equip.GenderRef.Equals( Logic.Static.Entity.User.Property.Player.Gender ) )
			{
				this.BtnBuy.SetState( false, true );
				this.BtnBuy.SetReturnKey( "CashShop_InvalidGender_Buy" );
			}
			
			if( null != cristalShopFly.PeriodFlyweight )
			{
				// The period text comes from the focused item together with the product's period
				// row.
				string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText( focusInfo.FocusItemFlyweight, cristalShopFly.PeriodFlyweight );
				this.TextPeriod.gameObject.SetActive( true );
				this.TextPeriod.SetText( periodText );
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
					// Buying is disabled once the player's count reaches the configured cap.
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
				// Setting this to 0 makes the first LateUpdate subtract the full realtime. endSec
				// = open time + duration, so subtracting now leaves exactly the remaining seconds.
				this.lastUpdateSec = 0;
				this.endSec = Time.realtimeSinceStartup + (float)durationSec.TotalSeconds;
			}
			else if( cristalShopFly.ShowDateTime )
			{
				string headerText = Language.Static.Instance.GetMessage( "ItemInfoPopup_ShowDateTime_Desc" );

				int _startYear = cristalShopFly.SellStartTime.Year;
				int _startMonth = cristalShopFly.SellStartTime.Month;
				int _startDay = cristalShopFly.SellStartTime.Day;

				string startTimeText = _startYear + "." + _startMonth + "." + _startDay;

				int _endYear = cristalShopFly.SellEndTime.Year;
				int _endMonth = cristalShopFly.SellEndTime.Month;
				int _endDay = cristalShopFly.SellEndTime.Day;

				string endTimeText = _endYear + "." + _endMonth + "." + _endDay;

				// Shown as header, start, "~" and end, each date in year.month.day form without
				// zero padding.
				string sellTimeText = headerText + startTimeText + "~" + endTimeText;

				this.TextSellDesc.gameObject.SetActive( true );
				this.TextSellDesc.SetText( sellTimeText );
			}

			return true;
		}
        
		public override void MultipleOpen(InfoData infoData)
		{
			StoreInfo.OpenType openType = (StoreInfo.OpenType)infoData.OpenType;
			if( openType != StoreInfo.OpenType.PackageItemDetail ) return;
			
			CristalShopInfo focusInfo = infoData as CristalShopInfo;
			CristalShop cristalShopFly = Static.Instance.CristalShopContainer.Search( focusInfo.CristalShopIndex );
			
			// An empty package or no matching entry returns early and leaves the set unchanged.
			if( 0 == cristalShopFly.PackageItemList.Count ) return;

			bool existList = false;
			int packageItemPrice = 0;
			CristalShop.PackageItemData selectedPackageItemData = null;
			// Finds the entry whose flyweight is the same reference as MultipleItemFlyweight. A
			// bonus entry leaves the price at 0, so the cost reads 0.
			foreach( CristalShop.PackageItemData packageItemData in cristalShopFly.PackageItemList )
			{
				selectedPackageItemData = packageItemData;
				if( selectedPackageItemData.ItemFlyweight == focusInfo.MultipleItemFlyweight )
				{
					existList = true;
					if( false == selectedPackageItemData.Bonus ) packageItemPrice = selectedPackageItemData.Price;
					break;
				}
			}
			
			if( false == existList ) return;
			
			// The target item is written back onto infoData before the base setting uses it.
			infoData.MultipleItemFlyweight = focusInfo.MultipleItemFlyweight;
			PetEquipInfo.MultipleBasePopupSetting( BaseEquipSet, infoData );
			
			this.Cost.gameObject.SetActive( true );
			// The side copy is for viewing only: it shows the entry's price but hides the buy
			// button.
			this.BtnBuy.gameObject.SetActive( false );

			this.Cost.SetText( packageItemPrice );

			this.BaseEquipSet.BtnClose.Handler = new BtnClose();

			// Both the base set and this set move 504 units left on x so the copy sits beside the
			// main popup.
			this.BaseEquipSet.transform.localPosition = new Vector3( -504, 0.0f, 0.0f );
			base.transform.localPosition = new Vector3( -504, 0.0f, 0.0f );

			if( null != selectedPackageItemData.PeriodFlyweight )
			{
				// Period text here uses the package entry's own item and period rows, not the
				// product's.
				string periodText = NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup.Common.GetPeriodText( selectedPackageItemData.ItemFlyweight, selectedPackageItemData.PeriodFlyweight );
				this.TextPeriod.gameObject.SetActive( true );
				this.TextPeriod.SetText( periodText );
			}
		}

		public override void MultipleClose()
		{
			// Only the base set's object is hidden; this component's own fields and countdown
			// state are left as they are.
			this.BaseEquipSet.gameObject.SetActive( false );
		}
		
		public override void ValuationEffectStart(InfoData infoData)
		{
		}
        
		private void LateUpdate()
		{
			if( false == eventTimeLimit ) return;
			// Refreshes at most once per real second, and uses real elapsed time rather than a
			// fixed step.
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
					buyable = true;
					// A reached count limit zeroes the countdown, and the flag replaces the
					// time-limit key with the count-limit key below.
					endSec = 0;
				}
			}

			int restSec = (int)endSec;
			int restSecToday = restSec % 60;
			int restMinToday = ( restSec / 60 ) % 60;
			int restHourToday = ( restSec / 3600 ) % 24;
			// Months are counted as 30 days and years as 360 days, so long spans drift from
			// calendar values.
			int restDayMonth = ( restSec / 86400 ) % 30; // NOTE: 정확하지 않습니다.
			int restMonthYear = ( restSec / 2592000 ) % 12; // NOTE: 정확하지 않습니다.
			int restYear = restSec / 31104000; // NOTE: 정확하지 않습니다.

			string result = string.Empty;
			// For example, 3725s gives hour 1 and minute 2 and prints those two units. Zero larger
			// units are skipped, while zero smaller units after a written one print 0.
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

			// At or below zero, the end message replaces the countdown, refreshing stops and
			// buying is disabled.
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
