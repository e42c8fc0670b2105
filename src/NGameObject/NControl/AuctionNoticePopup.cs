/*
 * Shows an item with one of two message panels; OnNotice and OnLackInventory each activate one
 * panel and hide the other, so after either call only one is visible.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionNoticePopup : IControl
    {
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText ItemName;
        public CUIText ItemStackCount;
        public CUIButton ConfirmButton;
        public GameObject Notice;
        public GameObject LackInventory;

        public void OnNotice()
        {
            Notice.SetActive(true);
            LackInventory.SetActive(false);
        }

        public void OnLackInventory()
        {
            Notice.SetActive(false);
            LackInventory.SetActive(true);
        }

        /// <summary>
        /// ConfirmButton is the only button here, so it is the one pushed.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
