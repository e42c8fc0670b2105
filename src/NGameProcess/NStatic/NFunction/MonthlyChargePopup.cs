/*
 * Runs the monthly charge package popup as a singleton on top of MonthlyChargeBase. Its static
 * Update, Close and SetMenuIcon forward to the base implementations. refresh redraws each
 * product's buy button and content image depending on whether the current purchase is absent,
 * expired, active or extendable. IsExtendible separately reports whether the active purchase can
 * be extended, keeping the answer in static fields that CheckExtendible recomputes at most hourly
 * and that closing the popup clears.
 */
using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NStatic.NControl;
using System;
using System.Collections.Generic;
using MonthlyChargePopupModel = NGameObject.NObject.NStatic.NControl.MonthlyChargePopup;

namespace NGameProcess.NStatic.NFunction
{
	/// <summary>
	/// 월정액 팝업
	/// </summary>
	public class MonthlyChargePopup : MonthlyChargeBase
	{
		#region Singleton
		private static readonly MonthlyChargePopup instance = new MonthlyChargePopup();
		private MonthlyChargePopup()
		{
		}
		protected static MonthlyChargePopup Instance
		{
			get { return instance; }
		}
		#endregion
		/// <summary>
		/// Starting at DateTime.MinValue makes the first IsExtendible read run CheckExtendible.
		/// </summary>
		static MonthlyChargePopup()
		{
			extendible_checktime = DateTime.MinValue;
		}

		#region Abstract
		protected override string UIName
		{
			get { return "MonthlyChargePopup"; }
		}
		protected override string PrefKey
		{
			get { return "MonthlyChargePopup"; }
		}
		protected override MonthlyChargePopupModel Popup
		{
			get { return NGameObject.NObject.NStatic.Static.Instance.MonthlyChargePopup; }
			set { NGameObject.NObject.NStatic.Static.Instance.MonthlyChargePopup = value; }
		}
		protected override NGameObject.NControl.NMainInterface.NMenuGroup.Menu MenuIcon
		{
			get
			{
				NGameObject.NObject.Field @field = NGameObject.NObject.Static.Instance.Field;
				if ((null == @field) || (null == @field.MainInterface) || (null == @field.MainInterface.Control))
					return null;
				// 튜토리얼 중에는 메뉴를 보여주지 않는다.
				if (!@field.TutorialManager.IsFinish)
					return null;
				return @field.MainInterface.Control.MenuContainer.MonthlyChargePopupMenu;
			}
		}
		protected override Logic.NTable.NDynamic.EventPackage.ESort PackageSort
		{
			get { return Logic.NTable.NDynamic.EventPackage.ESort.MonthlyChargePackage; }
		}
		protected override global::Logic.NFeature.NProperty.TimeRecordAccount.Stock BuyTimeRecord
		{
			get { return global::Logic.Static.Entity.Account.TimeRecord.BuyMonthlyCharge; }
		}
		#endregion

		#region Interface
		public static bool Update(bool forceOpenPopup = false)
		{
			return Instance.updateImpl(forceOpenPopup);
		}

		public static bool Update(int countLimitIndex, int limitCount)
		{
			return Instance.updateImpl(countLimitIndex);
		}

		public static void Close()
		{
			Instance.closeImpl();
		}

		public static void SetMenuIcon(bool active)
		{
			Instance.setMenuIcon(active);
		}
		#endregion
		#region Overrides
		protected override void closeImpl()
		{
			// Because the check time is left alone, IsExtendible reads false after a close until
			// the next scheduled recheck.
			extendible = false;
			base.closeImpl();
		}

		protected override void refresh()
		{
			if ((null == Popup) || (null == Popup.Control))
				return;

			NGameObject.NControl.NMonthlyChargePopup.MonthlyChargePopupLayout layout = Popup.Control.Layout;
			if (Popup.ItemInfoTree.Count > layout.Products.Length)
			{
				closeImpl();
				return;
			}

			MonthlyChargePopupModel.PurchasedInfo purchased = Popup.Purchased;
			// Extendable means an unexpired purchase exists whose count limit is not reached, and
			// buyable adds the no-purchase and expired cases. For example, PackageIndex 5,
			// unexpired, with CountLimited false makes both true, while CountLimited true makes
			// both false.
			bool extendable = (0 != purchased.PackageIndex) && !purchaseExpired(purchased.ExpireTime)
							&& !purchased.CountLimited;
			bool buyable = (0 == purchased.PackageIndex) || purchaseExpired(purchased.ExpireTime) || extendable;
			foreach (KeyValuePair<int, MonthlyChargePopupModel.ItemInfo> itemInfo in Popup.ItemInfoTree)
			{
				int productOffset = itemInfo.Key;
				if (productOffset >= layout.Products.Length)
				{
					closeImpl();
					return;
				}

				NGameObject.NControl.NMonthlyChargePopup.MonthlyChargePopupProduct prd = layout.Products[productOffset];
				// Only the item whose package is the current unexpired purchase is marked, and
				// that mark picks the bought sprite when buttons are not buyable.
				bool purchase = (itemInfo.Value.Product.Package.Index == purchased.PackageIndex) && !purchaseExpired(purchased.ExpireTime);
				setProductControl(prd.BuyButton, prd.Content, productOffset, buyable, extendable, purchase);
				prd.BuyButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NMonthlyChargePopup.Buy(Popup);
				prd.BuyButton.SetReturnKey(productOffset);
			}
		}

		private void setProductControl(UIBase.NComponent.CUIButton buyButton, UIBase.NComponent.CUISprite sprContent
			, int productOffset, bool buyable, bool extendable, bool purchased)
		{
			// There are three outcomes: the numbered buy or extend sprite when buyable, the bought
			// sprite for the owned product, otherwise the inactive sprite. Names use productOffset
			// + 1, so slot 0 maps to number 1.
			string ButtonStr;
			if (buyable)
				ButtonStr = MonthlyChargeStatic.GetButtonName(productOffset + 1, extendable);
			else if (purchased)
				ButtonStr = MonthlyChargeStatic.BtnBuyed;
			else
				ButtonStr = MonthlyChargeStatic.BtnInactive;

			UISprite sprContentComp = sprContent.Sprite.GetComponent<UISprite>();
			// The content image is also chosen by slot number and extendable, and MakePixelPerfect
			// then resizes it to the new sprite.
			sprContentComp.spriteName = MonthlyChargeStatic.GetContentName(productOffset + 1, extendable);
			sprContentComp.MakePixelPerfect();

			// Buyable buttons get the sprite on their Active child and the others on their Basic
			// child, matching the state SetState applies next.
			if (buyable)
				buyButton.Active.GetComponent<UISprite>().spriteName = ButtonStr;
			else
				buyButton.Basic.GetComponent<UISprite>().spriteName = ButtonStr;

			buyButton.SetState(buyable, buyable);
		}
		#endregion

		static DateTime extendible_checktime;
		static bool extendible;
		/// <summary>
		/// 월정액 패키지의 연장 상품 구매 가능 여부를 1시간에 한 번씩 확인
		/// </summary>
		public static bool IsExtendible
		{
			get
			{
				if (extendible_checktime < DateTime.Now)
				{
					Instance.CheckExtendible();
				}
				return extendible;
			}
		}
		private void CheckExtendible()
		{
			// The next check time is set before any early return, so a missing record or a failed
			// count-limit lookup keeps the previous extendible value for another hour.
			extendible_checktime = DateTime.Now.AddHours(1);
			global::Logic.NFeature.NProperty.TimeRecordAccount.Stock record = global::Logic.Static.Entity.Account.TimeRecord.BuyMonthlyCharge;
			if (record == null) return;
			int subType = record.subType;
			if (subType == 0)
			{
				extendible = false;
				return;
			}
			List<Logic.NTable.NDynamic.EventPackage.Product> findProductArr = new List<Logic.NTable.NDynamic.EventPackage.Product>();
			Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(),
				PackageSort, findProductArr);
			if (findProductArr.Count <= 0)
			{
				// If no product of this sort is currently on sale, CloseUpdate runs and extendible
				// is left unchanged.
				CloseUpdate();
				return;
			}
			bool countLimited = false;
			int extenableDay = 0;
			foreach (Logic.NTable.NDynamic.EventPackage.Product product in findProductArr)
			{
				if (product == null)
					continue;
				Logic.NTable.NDynamic.CountLimit.SubFlyweight countLimit = product.Package.CountLimit;
				int countLimitUsed;
				if (!CountLimit.GetCountLimit(countLimit, out countLimitUsed))
				{
					return;
				}

				// Any single product at or over its count limit blocks extension.
				if (countLimitUsed >= countLimit.Count)
					countLimited = true;

				// The window comes from the first product that yields a positive value, computed
				// as getLimitDay(InitDuration) minus one. For example, 30 gives 29, so expireTime
				// becomes the record time plus 29 days.
				if (extenableDay <= 0)
					extenableDay = getLimitDay(countLimit.InitDuration) - 1;
			}
			DateTime expireTime = record.dateTime.AddDays(extenableDay);
			// subType was already checked as non-zero above, so the result depends on that
			// expireTime and the count limit.
			extendible = (subType != 0) && !purchaseExpired(expireTime) && !countLimited;
		}
	}
}
