/*
 * Common logic for a monthly-charge popup and its menu icon; subclasses supply the UI name, the
 * prefs key, the popup holder, the icon, the package sort and the purchase time record. updateImpl
 * builds the current offer through setProducts and decides whether to hide everything, show only
 * the icon, refresh an open popup or open a new one. Unless forced, it opens the popup at most
 * once per day and only in town. openImpl starts an async UI load and a background texture load,
 * either of which may finish first, and stores today's day of year in PlayerPrefs. updateImpl(int)
 * sends a read notice when a product with the given count-limit index is on sale.
 */
using System;
using System.Collections.Generic;

using NBase.NProcess;

using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NStatic.NControl;
using NBase;


using UnityEngine;
using Logic.NTable.NDynamic;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using MonthlyChargePopupModel = NGameObject.NObject.NStatic.NControl.MonthlyChargePopup;
using Swift.Infra;
using NGameObject.NControl.NMainInterface.NMenuGroup;
using NPerform = NBase.NProcess.NPerform;

namespace NGameProcess.NStatic.NFunction
{
    public abstract class MonthlyChargeBase
    {
        abstract protected string UIName { get; }
        abstract protected string PrefKey { get; }
        abstract protected MonthlyChargePopupModel Popup { get; set; }
        abstract protected Menu MenuIcon { get; }
        abstract protected Logic.NTable.NDynamic.EventPackage.ESort PackageSort { get; }
        abstract protected Logic.NFeature.NProperty.TimeRecordAccount.Stock BuyTimeRecord { get; }

        protected MonthlyChargeBase() { }

        public virtual void CloseUI()
        {
            closeImpl();
        }

        abstract protected void refresh();

        protected void openImpl(ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight backgroundTexture, Dictionary<int, MonthlyChargePopupModel.ItemInfo> itemInfoTree, MonthlyChargePopupModel.PurchasedInfo purchasedInfo)
        {
            // A popup that already exists only gets new data and a refresh; no reload happens, and
            // the prefs day is not written again.
            if (null != Popup)
            {
                Popup.ItemInfoTree = itemInfoTree;
                Popup.Purchased = purchasedInfo;

                refresh();
                return;
            }

            // Load returns the model at once; its control is only usable in LoadComplete, which is
            // why the data is set here and applied later.
            Popup = NGameProcess.NField.NFunction.NResource.NUI.Loader<MonthlyChargePopupModel>.Load(UIName, LoadComplete);
            Popup.ItemInfoTree = itemInfoTree;
            Popup.Purchased = purchasedInfo;

            // The texture may arrive before or after the UI. LoadComplete applies it when it is
            // already there, and LoadCompleteBackground applies it when the control already
            // exists.
            Popup.BackgroundImage = NPerform.Resource.AsyncLoadTexture(backgroundTexture.AssetFlyweight, null, LoadCompleteBackground, null, 200u);
            // Storing the day of year here is what lets updateImpl skip auto-opening again later
            // on the same day.
            NBase.PlayerPrefs.SetString(PrefKey, Swift.Infra.Clock.Static.ServerTime.LocalTime().DayOfYear.ToString());
        }

        protected virtual void LoadComplete(MonthlyChargePopupModel popup)
        {
            Swift.Infra.Trace.Assert(popup == Popup);
            NGameObject.NControl.MonthlyChargePopup control = popup.Control;

            control.Enable(true);
            control.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NMonthlyChargePopup.Close(this);

            if (null != popup.BackgroundImage.Value)
            {
                control.Background.SetTexture(popup.BackgroundImage.Value, false);
            }

            refresh();

            CombinedPackagePopup.AttachControl(control, control.CloseButton);
        }

        protected virtual void LoadCompleteBackground(NBase.NObject.Resource.Texture resource)
        {
            // If the popup was closed before the texture arrived, the texture is unloaded rather
            // than kept.
            if (null == Popup)
            {
                NPerform.Resource.Unload(resource);
                return;
            }

            if (null != Popup.Control)
            {
                Popup.Control.Background.SetTexture(resource.Value, false);
            }
        }

	    protected bool updateImpl(bool forceOpenPopup = false)
	    {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // With no field, with package updates locked or with the tutorial unfinished, the
            // popup is closed, the icon is hidden and false is returned.
            if (null == field
                || field.IsLockPackageUpdate
                || false == field.TutorialManager.IsFinish)
            {
                CloseUpdate();
                return false;
            }

            // ready Data
            MonthlyChargePopupModel.PurchasedInfo purchasedInfo = new MonthlyChargePopupModel.PurchasedInfo();
            Dictionary<int, MonthlyChargePopupModel.ItemInfo> itemInfoTree = new Dictionary<int, MonthlyChargePopupModel.ItemInfo>();
            ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight backFly;
            if (false == setProducts(itemInfoTree, purchasedInfo, out backFly))
            {
                CloseUpdate();
                return false;
            }

            if (false == forceOpenPopup)
            {
                // check Need Open
                bool buyingMoreThanOnce = (0 != purchasedInfo.PackageIndex)
                                        && (!purchaseExpired(purchasedInfo.ExpireTime))
                                        && (!purchasedInfo.CountLimited);
                // This is false only when a package is held, has not expired and is count-limited.
                // In that case the offer is hidden; any other state (none bought, expired, or
                // bought but buyable again) goes on.
                bool updatePurchasedTime = (0 == purchasedInfo.PackageIndex)
                                        || purchaseExpired(purchasedInfo.ExpireTime)
                                        || buyingMoreThanOnce;
                if (false == updatePurchasedTime)
                {
                    CloseUpdate();
                    return false;
                }
            }

            // The icon is shown even when the popup is not opened below.
            setMenuIcon(true);


            // check open day
            if (false == forceOpenPopup)
            {
                string prefStr = NBase.PlayerPrefs.GetString(PrefKey);
                int prefDayPerYear;
                // Compares day of year only, so an unreadable pref allows opening, and the same
                // day number in a different year counts as already opened.
                if (int.TryParse(prefStr, out prefDayPerYear))
                {
                    if (prefDayPerYear == Swift.Infra.Clock.Static.ServerTime.LocalTime().DayOfYear)
                    {
                        return false;
                    }
                }
            }


            // An open popup is refreshed in place, yet false is returned.
            if (null != Popup)
            {
                Popup.ItemInfoTree = itemInfoTree;
                Popup.Purchased = purchasedInfo;
                refresh();
                return false;
            }
            
            // Unless forced, a popup opens only in a town, but true is returned in every case that
            // reaches this point.
            if (field.World.Flyweight.Town || forceOpenPopup)
            {
                openImpl(backFly, itemInfoTree, purchasedInfo);
            }

            return true;
	    }

        /// <summary>
        /// Returns true and sends the read notice only if a product currently on sale for this sort
        /// has a count limit with the given index.
        /// </summary>
        protected bool updateImpl(int countLimitIndex)
        {
            List<Product> productList = new List<Product>();
            Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), PackageSort, productList);
            if (0 >= productList.Count)
            {
                CloseUpdate();
                return false;
            }
            bool updateRead = false;
            foreach (Product product in productList)
            {
                if (null == product) { continue; }

                if (countLimitIndex == product.Package.CountLimit.Index)
                {
                    updateRead = true;
                    break;
                }
            }
            if (false == updateRead)
            {
                return false;
            }

            Logic.NPerform.NGame.NOperate.QA_ReadMonthlyCharge.Send(PackageSort);
            return true;
        }

        virtual protected void closeImpl()
        {
            if (null == Popup) { return; }

            Popup.Dispose();
            Popup = null;
        }

        /// <summary>
        /// Any failed lookup aborts the whole build with false, which can leave itemInfoTree partly
        /// filled; callers then discard it.
        /// </summary>
        virtual protected bool setProducts(Dictionary<int, MonthlyChargePopupModel.ItemInfo> itemInfoTree, MonthlyChargePopupModel.PurchasedInfo purchasedInfo
                                , out ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight backgroundTexture)
        {
            backgroundTexture = null;

            // Get Product from Data
            List<Product> productList = new List<Product>();
            Logic.NTable.NDynamic.Static.Instance.EventPackageContainer.SelectProduct(Swift.Infra.Clock.Static.ServerTime.LocalTime(), PackageSort, productList);
            // Open목록에 안들어오는 케이스
            // TCSeq:15730에서 해당 구독권구매후 종료전 서버시간이 변경되어 데이터에서 불러올 product가 없을때
            if (0 >= productList.Count)
            {
                return false;
            }

            Logic.NFeature.NProperty.TimeRecordAccount.Stock record = BuyTimeRecord;
            if (null == record)
            { return false; }

            // A PackageIndex of 0 is read by updateImpl as nothing purchased.
            purchasedInfo.PackageIndex = record.subType;
            foreach (Product product in productList)
            {
                if (null == product) { continue; }

                Purchase purchase = Logic.NTable.NDynamic.Static.Instance.PurchaseContainer.Search(product.Package);
                if (null == purchase) { return false; }

                NGameObject.NPurchase.LocalizedProduct localProduct = NGameObject.NPurchase.Static.Instance.Market.GetLocalProduct(purchase.Code);
                if (null == localProduct) { return false; }

                // Calculate Day
                int countLimitRes;
                if (false == CountLimit.GetCountLimit(product.Package.CountLimit, out countLimitRes))
                {
                    return false;
                }
                // A single product that has reached its count limit marks the whole purchase as
                // count-limited.
                if (countLimitRes >= product.Package.CountLimit.Count)
                {
                    purchasedInfo.CountLimited = true;
                }
                if (0 >= purchasedInfo.InitDuration)
                {
                    // Taken from the first product that yields a positive value: Days_30 gives 30
                    // - 1 = 29. Any other duration gives -1, which is retried on the next product.
                    purchasedInfo.InitDuration = getLimitDay(product.Package.CountLimit.InitDuration) - 1;
                }

                // Description is expected as "texture/rank", e.g. "bg/2". Only the first product's
                // texture code is looked up, and the rank becomes the key, so a duplicate rank
                // fails the build.
                string[] data = product.Description.Split('/');
                if (2 > data.Length) { return false; }

                if (null == backgroundTexture)
                {
                    backgroundTexture = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(data[0]);
                    if (null == backgroundTexture) { return false; }
                }

                int rank;
                if (false == int.TryParse(data[1], out rank))
                { return false; }
                if (itemInfoTree.ContainsKey(rank))
                { return false; }

                MonthlyChargePopupModel.ItemInfo itemInfo = new MonthlyChargePopupModel.ItemInfo();
                itemInfo.Purchase = purchase;
                itemInfo.Product = product;
                itemInfo.LocalProduct = localProduct;
                
                itemInfo.productOffset = rank;

                itemInfoTree.Add(rank, itemInfo);
            }

            // Check Contain Data
            if (null == backgroundTexture || 0 >= itemInfoTree.Count)
            {
                return false;
            }

            DateTime purchasedTime = record.dateTime.AddDays(purchasedInfo.InitDuration);
            // Expiry is the record time plus InitDuration days, cut to midnight: a purchase at
            // 15:00 with 29 days expires at 00:00 twenty-nine days later.
            purchasedInfo.ExpireTime = new DateTime(purchasedTime.Year, purchasedTime.Month, purchasedTime.Day, 0, 0, 0);

            return true;
        }

        protected int getLimitDay(Logic.NTable.NDynamic.CountLimit.SubFlyweight.EInitDuration initDuration)
        {
            // Both Days_26 and Days_30 count as 30 days; any other value gives 0.
            switch (initDuration)
            {
                case Logic.NTable.NDynamic.CountLimit.SubFlyweight.EInitDuration.Days_26:
                case Logic.NTable.NDynamic.CountLimit.SubFlyweight.EInitDuration.Days_30:
                    return 30;
            }
            return 0;
        }

        protected bool purchaseExpired(DateTime purchasedTime)
        {
            DateTime serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Expired only when the expiry time is strictly earlier than the current server local
            // time.
            return (purchasedTime < serverTime);
        }

        protected bool setMenuIcon(bool active)
        {
            // The icon is toggled only when its state differs, and true is returned only when it
            // actually changed.
            if (null != MenuIcon
                && active != MenuIcon.gameObject.activeInHierarchy)
            {
                MenuIcon.gameObject.SetActive(active);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes the popup and hides the icon together; this is used on every path where the offer
        /// should not be shown.
        /// </summary>
        protected void CloseUpdate()
        {
            closeImpl();
            setMenuIcon(false);
        }
    }
}
