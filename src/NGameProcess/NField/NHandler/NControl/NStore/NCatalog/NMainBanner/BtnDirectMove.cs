/*
 * Jumps the store's main banner carousel to the banner whose counting indicator was pressed. On
 * release, it refuses to move while the banner catalog is hidden, holds one banner or less, or is
 * already sliding; each refusal resets the carousel to Waiting at this button's index. Otherwise
 * it counts the forward steps from the carousel's current target banner to this indicator. It then
 * starts a single MoveLeft transition of that many steps.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NControl.NStore.NCatalog.NMainBanner;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NMainBanner
{
    class BtnDirectMove : NBase.NObject.IHandler
    {
        /// <summary>
        /// Position of this indicator among the active counting items. It must be below their
        /// count, or the stepping loop below never reaches it.
        /// </summary>
        private int bannerIndex;

        public BtnDirectMove(int bannerIndex)
        {
            this.bannerIndex = bannerIndex;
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
            NGameObject.NControl.Store storeControl = NGameObject.NObject.Static.Instance.Field.Store.Control;

            NGameObject.NControl.NStore.NCatalog.ICatalog catalog = storeControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.MainBanner);
            NGameObject.NControl.NStore.NCatalog.MainBanner mainBanner = catalog as NGameObject.NControl.NStore.NCatalog.MainBanner;

            if (false == mainBanner.gameObject.activeInHierarchy)
            {
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, this.bannerIndex);
                return;
            }

            int bannerListCount = mainBanner.CountingList.ListItem.Count;
            if (1 >= bannerListCount)
            { 
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, this.bannerIndex);
                return;
            }

            if (mainBanner.bannerMoving.state == NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.MoveLeft ||
                mainBanner.bannerMoving.state == NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.MoveRight)
            {
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, this.bannerIndex);
                return;
            }


            //현재 보고 있는 배너의 인덱스
            int currentBannerIndex = 0;
            // The current banner is the first counting item whose selected marker is active. If no
            // marker is active, the index ends equal to the list count.
            foreach (UIBase.NComponent.NList.ListItem listItem in mainBanner.CountingList.ListItem)
            {
                CountingItem countingItem = listItem.Item as CountingItem;

                if (true == countingItem.BtnSelect.Active.gameObject.activeInHierarchy)
                { 
                    break;
                }
                currentBannerIndex++;
            }

            //현재 보고 있는 배너와 같다면 리턴
            if (this.bannerIndex == currentBannerIndex)
            { 
                return;
            }

            //이동 횟수 계산
            int moveCount = 0;
            int activeCountingListCount = mainBanner.ActiveCountingListCount();
            int findBannerIndex = mainBanner.bannerMoving.TargetBannerIndex;
            // A target index that ran past the active count is brought back by one lap. For
            // example, target 5 with 4 active items starts the search at 1.
            if (mainBanner.bannerMoving.TargetBannerIndex >= activeCountingListCount)
            { 
                findBannerIndex = mainBanner.bannerMoving.TargetBannerIndex - activeCountingListCount;
            }


            // Steps forward with wraparound, counting moves until this indicator is reached. With
            // 4 active items, a start of 1 and bannerIndex 3, moveCount ends at 2. The active
            // count must be above zero, because the modulo divides by it.
            while (true)
            {
                moveCount++;

                findBannerIndex = ++findBannerIndex % activeCountingListCount;

                if (this.bannerIndex == findBannerIndex)
                { 
                    break;
                }
            }


            // The destination is counted from the unwrapped target and wrapped by the full list
            // count: target 5, moveCount 2 and 4 items give 3. The move is always MoveLeft because
            // steps are counted only forward.
            int directBannerIndex = (mainBanner.bannerMoving.TargetBannerIndex + moveCount) % bannerListCount;
            mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.MoveLeft, directBannerIndex, moveCount);
        }
    }
}
