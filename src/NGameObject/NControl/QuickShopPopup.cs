/*
 * Shows a popup of shop entry slots plus event shop time-limit text and icon. The only behavior
 * here is pushing the close button onto the back button stack. SetTutorial is overridden with an
 * empty body, so no tutorial waypoints are bound for this popup.
 */
using UnityEngine;

using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;

using NGameProcess.NField.NFunction;

namespace NGameObject.NControl
{
    public class QuickShopPopup : IControl
    {
        /// <summary>
        /// Serializable so each shop slot's button, level text and new icon can be assigned
        /// together.
        /// </summary>
        [System.Serializable]
        public class Slot
        {
            public CUIButton Button;
            public CUIText TextLevel;
            public GameObject NewIcon;
        }

        public CUIButton BtnClose;

        public QuickShopPopup.Slot GachaShopSlot;
        public QuickShopPopup.Slot GoldApplePieceShopSlot;
        public QuickShopPopup.Slot EtcShopSlot;
        public QuickShopPopup.Slot GoldleafShopSlot;
        public QuickShopPopup.Slot HairShopSlot;
        public QuickShopPopup.Slot CosmeticShopSlot;
        public QuickShopPopup.Slot AuctionSlot;
        public QuickShopPopup.Slot MureungShopSlot;
        public QuickShopPopup.Slot EventShopSlot;
        public GameObject EventShopTimeLimitObject;
        public CUIText EventShopTimeLimit;
        public UISprite EventShopIcon;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnClose);
        }

        public override void SetTutorial()
        {
        }
    }
}
