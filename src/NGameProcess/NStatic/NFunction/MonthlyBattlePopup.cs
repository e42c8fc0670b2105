/*
 * Drives the monthly battle package popup in two singleton variants. Both share all drawing logic
 * through MontlyBattleBase and differ only in the preference key, package sort and purchase time
 * record they hand to MonthlyChargeBase. Each variant's static methods forward to the base
 * updateImpl, closeImpl and setMenuIcon. Both variants get and set the same MonthlyBattlePopup
 * slot on the static object. MonthlyBattlePopup combines the two variants into one entry point.
 */
using NGameObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NStatic.NControl;
using MonthlyChargePopupModel = NGameObject.NObject.NStatic.NControl.MonthlyChargePopup;

namespace NGameProcess.NStatic.NFunction
{
	/// <summary>
	/// 월정액 팝업
	/// </summary>
	public abstract class MontlyBattleBase : MonthlyChargeBase
	{
		#region Abstract
		protected override string UIName
		{
			get { return "MonthlyBattlePopup"; }
		}

		protected override MonthlyChargePopupModel Popup
		{
			get { return NGameObject.NObject.NStatic.Static.Instance.MonthlyBattlePopup; }
			set { NGameObject.NObject.NStatic.Static.Instance.MonthlyBattlePopup = value; }
		}
		/// <summary>
		/// Gives null, meaning no icon is available, while the field, its main interface or that
		/// interface's control is missing.
		/// </summary>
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
				return @field.MainInterface.Control.MenuContainer.MonthlyBattlePopupMenu;
			}
		}

		/// <summary>
		/// Rebuilds each buy button from Popup.ItemInfoTree, whose keys are slot offsets into
		/// layout.Products. It does nothing while no popup model or control exists.
		/// </summary>
		protected override void refresh()
		{
			if ((null == Popup) || (null == Popup.Control))
				return;

			NGameObject.NControl.NMonthlyChargePopup.MonthlyChargePopupLayout layout = Popup.Control.Layout;
			// More items than slots cannot all be shown, so the popup is closed instead of being
			// drawn.
			if (Popup.ItemInfoTree.Count > layout.Products.Length)
			{
				closeImpl();
				return;
			}

			MonthlyChargePopupModel.PurchasedInfo purchased = Popup.Purchased;
			foreach (System.Collections.Generic.KeyValuePair<int, MonthlyChargePopupModel.ItemInfo> itemInfo in Popup.ItemInfoTree)
			{
				int productOffset = itemInfo.Key;
				// A key past the last slot also closes the popup, and buttons already set in
				// earlier iterations stay as they are.
				if (productOffset >= layout.Products.Length)
				{
					closeImpl();
					return;
				}

				NGameObject.NControl.NMonthlyChargePopup.MonthlyChargePopupProduct prd = layout.Products[productOffset];
				// Buyable means nothing has been purchased (PackageIndex 0) or the purchase has
				// expired. For example, PackageIndex 2 with an unexpired purchase disables every
				// button. The value does not depend on the item, so all buttons get the same
				// state.
				bool buyable = (0 == purchased.PackageIndex) || purchaseExpired(purchased.ExpireTime);

				setProductControl(prd.BuyButton, buyable);
				// Each button gets a fresh Buy handler bound to the current model, with its slot
				// offset as the return key.
				prd.BuyButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NMonthlyChargePopup.Buy(Popup);
				prd.BuyButton.SetReturnKey(productOffset);
			}
		}
		#endregion

		/// <summary>
		/// MonthlyBattleStatic supplies the sprite name, and buyable is passed as both SetState
		/// arguments.
		/// </summary>
		private void setProductControl(UIBase.NComponent.CUIButton buyButton, bool buyable)
		{
			string ButtonStr = MonthlyBattleStatic.GetButtonName(buyable);
			buyButton.Sprite.spriteName = ButtonStr;
			buyButton.SetState(buyable, buyable);
		}
		protected MontlyBattleBase()
		{
		}
	}
	public class MonthlyBattlePopup1 : MontlyBattleBase
	{
		#region Singleton
		private static readonly MonthlyBattlePopup1 instance = new MonthlyBattlePopup1();
		private MonthlyBattlePopup1()
		{
		}
		public static MonthlyBattlePopup1 Instance
		{
			get { return instance; }
		}
		#endregion

		/// <summary>
		/// These three overrides are the only things that set this variant apart from
		/// MonthlyBattlePopup2.
		/// </summary>
		protected override string PrefKey
		{
			get { return "MonthlyBattlePopup1"; }
		}

		protected override Logic.NTable.NDynamic.EventPackage.ESort PackageSort
		{
			get { return Logic.NTable.NDynamic.EventPackage.ESort.MonthlyBattle1; }
		}

		protected override global::Logic.NFeature.NProperty.TimeRecordAccount.Stock BuyTimeRecord
		{
			get { return global::Logic.Static.Entity.Account.TimeRecord.BuyMonthlyBattle1; }
		}


		/// <summary>
		/// Both Update overloads return whatever the base updateImpl reports for this variant.
		/// </summary>
		public static bool Update(bool forceOpenPopup = false)
		{
			return Instance.updateImpl(forceOpenPopup);
		}

		public static bool Update(int countLimitIndex)
		{
			return Instance.updateImpl(countLimitIndex);
		}

		public static void Close()
		{
			Instance.closeImpl();
		}

		public static bool SetMenuIcon(bool active)
		{
			return Instance.setMenuIcon(active);
		}
	}
	public class MonthlyBattlePopup2 : MontlyBattleBase
	{
		#region Singleton
		private static readonly MonthlyBattlePopup2 instance = new MonthlyBattlePopup2();
		private MonthlyBattlePopup2()
		{
		}
		public static MonthlyBattlePopup2 Instance
		{
			get { return instance; }
		}
		#endregion
		protected override string PrefKey
		{
			get { return "MonthlyBattlePopup2"; }
		}

		protected override Logic.NTable.NDynamic.EventPackage.ESort PackageSort
		{
			get { return Logic.NTable.NDynamic.EventPackage.ESort.MonthlyBattle2; }
		}

		protected override global::Logic.NFeature.NProperty.TimeRecordAccount.Stock BuyTimeRecord
		{
			get { return global::Logic.Static.Entity.Account.TimeRecord.BuyMonthlyBattle2; }
		}


		public static bool Update(bool forceOpenPopup = false)
		{
			return Instance.updateImpl(forceOpenPopup);
		}

		public static bool Update(int countLimitIndex)
		{
			return Instance.updateImpl(countLimitIndex);
		}

		public static void Close()
		{
			Instance.closeImpl();
		}

		public static bool SetMenuIcon(bool active)
		{
			return Instance.setMenuIcon(active);
		}
	}
	public class MonthlyBattlePopup
	{
		public static bool Update(bool forceOpenPopup = false)
		{
			// The || short-circuits: when MonthlyBattlePopup1.Update returns true,
			// MonthlyBattlePopup2 is not updated on that call.
			return MonthlyBattlePopup1.Update(forceOpenPopup) || MonthlyBattlePopup2.Update(forceOpenPopup);
		}

		public static bool Update(int countLimitIndex, int limitCount)
		{
			// Only countLimitIndex reaches the variants, with the same short-circuit as above.
			return MonthlyBattlePopup1.Update(countLimitIndex) || MonthlyBattlePopup2.Update(countLimitIndex);
		}

		public static void Close()
		{
			// Unlike Update and SetMenuIcon, Close always runs on both variants.
			MonthlyBattlePopup1.Close();
			MonthlyBattlePopup2.Close();
		}

		public static bool SetMenuIcon(bool active)
		{
			// When the first variant reports true, the second variant's setMenuIcon is skipped.
			return MonthlyBattlePopup1.SetMenuIcon(active) || MonthlyBattlePopup2.SetMenuIcon(active);
		}
	}
}
