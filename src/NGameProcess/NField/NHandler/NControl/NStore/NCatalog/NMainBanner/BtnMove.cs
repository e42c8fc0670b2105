/*
 * Turns presses and drags on a main banner item into carousel moves. OnDown checks that the
 * carousel can move, holds it, remembers the scroll view's x position and hooks the scroll view's
 * drag callbacks to this handler. A drag ends in OnMove, reached from whichever of OnDragFinished
 * or OnUp comes first. OnMove compares the new x with the remembered one and slides one banner
 * left or right. A press with no drag snaps the list back so that this banner is in view, then
 * returns the carousel to Waiting.
 */
using UnityEngine;

using NBase.NObject;
using NGameObject.NControl.NStore.NCatalog;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NMainBanner
{
    class BtnMove : NBase.NObject.IHandler
    {
        /// <summary>
        /// Banner index of the item this handler is attached to.
        /// </summary>
        private int bannerIndex;
        /// <summary>
        /// Set by OnDown, so a drag start counts only after a press on this item.
        /// </summary>
        private bool downEvent;
        /// <summary>
        /// Set once a drag begins after a press. Whichever of OnDragFinished or OnUp runs first
        /// clears it, so OnMove runs only once per drag.
        /// </summary>
        private bool dragStarted;
        /// <summary>
        /// Scroll view x position at press time, which OnMove compares against to find the drag
        /// direction.
        /// </summary>
        private float downX;

        public BtnMove(int bannerIndex)
        {
            this.bannerIndex = bannerIndex;
            this.dragStarted = false;
            this.downEvent = false;

            this.downX = 0.0f;
        }

        public void onDragStarted()
        {
            if (true == downEvent)
            {
                dragStarted = true;
            }
        }

        public void OnDragFinished()
        {
            if (true == dragStarted)
            {
                downEvent = false;
                dragStarted = false;
                OnMove();
            }
        }

        public void OnDown()
        {
            NGameObject.NControl.Store storeControl = NGameObject.NObject.Static.Instance.Field.Store.Control;

            NGameObject.NControl.NStore.NCatalog.ICatalog catalog = storeControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.MainBanner);
            NGameObject.NControl.NStore.NCatalog.MainBanner mainBanner = catalog as NGameObject.NControl.NStore.NCatalog.MainBanner;

            // Each refusal below forces the carousel to Waiting and leaves the drag callbacks
            // unhooked.
            if (false == mainBanner.gameObject.activeInHierarchy)
            {
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, bannerIndex);
                return;
            }

            int bannerCount = mainBanner.CountingList.ListItem.Count;
            if (1 >= bannerCount)
            {
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, bannerIndex);
                return;
            }

            if (mainBanner.bannerMoving.state == NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.MoveLeft ||
                mainBanner.bannerMoving.state == NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.MoveRight)
            {
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, bannerIndex);
                return;
            }

            this.downEvent = true;
            // Hold keeps the carousel still while the press lasts. OnUp later tests for Hold to
            // tell a plain tap from a drag that has already started a move.
            mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Hold, 0);
            this.downX = mainBanner.BannerList.ScrollView.transform.localPosition.x;
            // The callbacks sit on the scroll view shared by all banner items, so the last item
            // pressed owns them until OnUp or OnMove clears them.
            mainBanner.BannerList.ScrollView.onDragStarted = onDragStarted;
            mainBanner.BannerList.ScrollView.onDragFinished = OnDragFinished;
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // If a drag is still flagged, OnDragFinished has not run yet, so the drag is finished
            // here instead.
            if (true == dragStarted)
            {
                downEvent = false;
                dragStarted = false;
                OnMove();
                return;
            }

            

            NGameObject.NControl.Store storeControl = NGameObject.NObject.Static.Instance.Field.Store.Control;

            NGameObject.NControl.NStore.NCatalog.ICatalog catalog = storeControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.MainBanner);
            NGameObject.NControl.NStore.NCatalog.MainBanner mainBanner = catalog as NGameObject.NControl.NStore.NCatalog.MainBanner;

            // Unhooked first so that a later drag on the shared scroll view does not reach this
            // handler.
            mainBanner.BannerList.ScrollView.onDragStarted = null;
            mainBanner.BannerList.ScrollView.onDragFinished = null;


            // Only a tap leaves the state at Hold. After a drag, OnMove has already set a move
            // state, so nothing more happens here.
            if (mainBanner.bannerMoving.state == NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Hold)
            {
                // Position of this banner in the banner list's current order, or the list count if
                // it is absent.
                int itemIndex = 0;
                foreach (UIBase.NComponent.NList.ListItem listItem in mainBanner.BannerList.ListItem)
                {
                    NGameObject.NControl.NStore.NCatalog.NMainBanner.BannerItem bannerItem = listItem.Item as NGameObject.NControl.NStore.NCatalog.NMainBanner.BannerItem;

                    if (bannerItem.BannerIndex == bannerIndex)
                    { 
                        break;
                    }
                    itemIndex++;
                }


                // The list is reset and sorted before the move, so the offset is measured from the
                // start of the list.
                mainBanner.BannerList.ResetPosition();
                mainBanner.BannerList.Sort();

                //넉백 시킨다.
                int bannerDataIndex = bannerIndex % mainBanner.bannerData.LoadTextureDataTree.Count;
                // The width comes from this banner's texture, with the index wrapped into the
                // loaded texture count, which must be above zero.
                int unitWidth = mainBanner.bannerData.LoadTextureDataTree[bannerDataIndex].texture.width;

                // The offset is width times position, so a banner 600 wide at position 2 moves the
                // view by -1200 on x.
                int moveValue = unitWidth * itemIndex;
                mainBanner.BannerList.ScrollView.MoveRelative(new Vector2(-moveValue, 0.0f));

                 
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, bannerIndex);
            }
        }

        /// <summary>
        /// Ends a drag by moving one banner in the drag's direction, after unhooking the callbacks
        /// and repeating the visibility and count guards.
        /// </summary>
        private void OnMove()
        {
            NGameObject.NControl.Store storeControl = NGameObject.NObject.Static.Instance.Field.Store.Control;

            NGameObject.NControl.NStore.NCatalog.ICatalog catalog = storeControl.Catalog.GetCatalog(NGameObject.NControl.NStore.Catalog.CatalogType.MainBanner);
            NGameObject.NControl.NStore.NCatalog.MainBanner mainBanner = catalog as NGameObject.NControl.NStore.NCatalog.MainBanner;

            mainBanner.BannerList.ScrollView.onDragStarted = null;
            mainBanner.BannerList.ScrollView.onDragFinished = null;

            if (false == mainBanner.gameObject.activeInHierarchy)
            {
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, bannerIndex);
                return;
            }

            int bannerListCount = mainBanner.CountingList.ListItem.Count;
            if (1 >= bannerListCount)
            {
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.Waiting, bannerIndex);
                return;
            }


            float moveX = mainBanner.BannerList.ScrollView.transform.localPosition.x;
            

            int directBannerIndex = this.bannerIndex;
            // An x larger than at press time means a drag to the right, which shows the previous
            // banner with wraparound: index 0 of 5 becomes 4.
            if (this.downX < moveX)
            {
                directBannerIndex = this.bannerIndex - 1;
                if (0 > directBannerIndex)
                { 
                    directBannerIndex = bannerListCount - 1;
                }
                mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.MoveRight, directBannerIndex, 1);
                return;

            }


            // Otherwise, including when x did not change, the next banner is shown with
            // wraparound: index 4 of 5 becomes 0.
            directBannerIndex = (this.bannerIndex + 1) % bannerListCount;
            mainBanner.BannerMovingState(NGameObject.NControl.NStore.NCatalog.MainBanner.BannerMoving.State.MoveLeft, directBannerIndex, 1);
        }
    }
}
