using NBase.NProcess.NPerform;
using NGameObject.NPurchase;
using NGameProcess.NField.NFunction.NResource.NUI;
using System;
using System.Collections.Generic;
using Product = Logic.NTable.NDynamic.EventPackage.Product;
using Purchase = Logic.NTable.NDynamic.Purchase;

namespace NGameObject.NObject.NStatic.NControl
{
    /// <summary>
    /// Cached state for the monthly charge popup. Static holds two instances of this type:
    /// MonthlyChargePopup and MonthlyBattlePopup.
    /// </summary>
    public class MonthlyChargePopup : AObjectControl, IDisposable
    {
        /// <summary>
        /// Starts true and becomes false after the first Dispose. This makes Dispose run only once.
        /// </summary>
        private bool active = true;

        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public MonthlyChargePopup()
        {
        }
        /// <summary>
        /// MonthlyChargePopup.cs
        /// </summary>
        public NGameObject.NControl.MonthlyChargePopup Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.MonthlyChargePopup;
            }
        }
        /// <summary>
        /// 각 아이템별 정보
        /// </summary>
        public Dictionary<int, MonthlyChargePopup.ItemInfo> ItemInfoTree
        {
            get;
            set;
        }
        public MonthlyChargePopup.PurchasedInfo Purchased
        {
            get;
            set;
        }
        /// <summary>
        /// 배경 이미지
        /// </summary>
        public NBase.NObject.Resource.Texture BackgroundImage
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only. It only goes from true to false, inside Dispose.
        /// </summary>
        public bool Active
        {
            get { return this.active; }
        }

        #region IDispose의 구현

        /// <summary>
        /// 객체가 사용하는 리소스를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            // A repeated Dispose returns at once, so the texture and loader are never released
            // twice.
            if (this.active == false)
                return;

            // Releases the background texture first and clears the reference, so nothing keeps a
            // texture that is already unloaded.
            if (this.BackgroundImage != null)
            {
                NBase.NProcess.NPerform.Resource.Unload(this.BackgroundImage);
                this.BackgroundImage = null;
            }

            // Unloads this popup through its loader, then marks it inactive. Active reports false
            // from then on.
            Loader<MonthlyChargePopup>.Unload(this);
            this.active = false;
        }

        #endregion
        /// <summary>
        /// 상품 정보
        /// </summary>
        public class ItemInfo
        {
            public Product Product;
            public Purchase Purchase;
            public LocalizedProduct LocalProduct;
            /// <summary>
            /// Offset for this product within the popup.
            /// </summary>
            public int productOffset;
            /// <summary>
            /// 생성자 입니다.
            /// </summary>
            public ItemInfo()
            {

            }
        }
        /// <summary>
        /// The purchase the player already holds: package index, expiry time and payout limits.
        /// </summary>
        public class PurchasedInfo
        {
            /// <summary>
            /// - 1
            /// 상품 인덱스 입니다.
            /// </summary>
            public int PackageIndex;
            /// <summary>
            /// - 2
            /// 만료 일자 입니다.
            /// </summary>
            public DateTime ExpireTime;
            /// <summary>
            /// - 3-1
            /// 지급 횟수 제한 여부 입니다.
            /// </summary>
            public bool CountLimited;
            /// <summary>
            /// - 3-1
            /// 최대 지급 횟수 입니다.
            /// </summary>
            public int InitDuration;
            /// <summary>
            /// 생성자 입니다.
            /// </summary>
            public PurchasedInfo()
            {

            }
        }
    }
}
